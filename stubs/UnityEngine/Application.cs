// Stand-in for Unity's Application: scene loads, quitting, opened addresses and the platform.
using System;

namespace UnityEngine {
	public enum RuntimePlatform {
		OSXPlayer = 1,
		WindowsPlayer = 2,
		Android = 11
	}

	public static class Application {
		/// <summary>Told each address the game opens (the host prints it).</summary>
		public static event Action<string> UrlOpened;
		public static event Action Quitting;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int targetFrameRate = -1;

		public static bool isEditor {
			get { return false; }
		}

		public static bool isPlaying {
			get { return true; }
		}

		public static int loadedLevel {
			get { return Engine.currentSceneIndex; }
		}

		public static string loadedLevelName {
			get { return Engine.currentScene; }
		}

		/// <summary>Loads the scene at the end of this frame.</summary>
		public static void LoadLevel(string name) {
			Engine.RequestLoad(name);
		}

		public static void LoadLevel(int index) {
			string name = Engine.SceneName(index);
			if (name == null) Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
			else Engine.RequestLoad(name);
		}

		public static void OpenURL(string url) {
			if (UrlOpened != null) UrlOpened(url);
		}

		public static void Quit() {
			Engine.quitRequested = true;
			if (Quitting != null) Quitting();
		}

		internal static void Reset() {
			platform = RuntimePlatform.Android;
			targetFrameRate = -1;
		}
	}
}
