// Stand-in for Unity's Renderer and MeshRenderer: visibility, shadow flags and materials, with Unity's per-renderer material instance; draws nothing.
namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		public bool castShadows = true;
		public bool receiveShadows = true;
		Material shared;

		/// <summary>The material as assigned, shared with other renderers.</summary>
		public Material sharedMaterial {
			get { return shared; }
			set { shared = value; }
		}

		/// <summary>This renderer's own material: the first get copies the shared one and uses the copy from then on, as Unity does.</summary>
		public Material material {
			get {
				if (shared != null && shared.instanceOf != this) {
					shared = new Material(shared) { name = shared.name + " (Instance)", instanceOf = this };
				}
				return shared;
			}
			set { shared = value; }
		}
	}

	public class MeshRenderer : Renderer {
	}
}
