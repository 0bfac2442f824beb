// Stand-in for Unity's Resources: assets the host registered under their paths.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Resources {
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>The host registers each asset under the path a script loads it by.</summary>
		public static void Register(string path, Object asset) {
			assets[path] = asset;
		}

		public static Object Load(string path) {
			Object found;
			return assets.TryGetValue(path, out found) ? found : null;
		}

		public static Object Load(string path, System.Type type) {
			Object found = Load(path);
			return found != null && type.IsInstanceOfType(found) ? found : null;
		}

		public static void UnloadUnusedAssets() {
		}

		public static void UnloadAsset(Object asset) {
		}

		internal static void Clear() {
			assets.Clear();
		}
	}
}
