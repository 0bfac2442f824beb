// Stand-in for Unity's Mesh and MeshFilter: a mesh is its bounds (what MeshCollider needs), no vertices.
namespace UnityEngine {
	public sealed class Mesh : Object {
		/// <summary>Local-space box around the mesh.</summary>
		public Bounds bounds;
		internal MeshFilter instanceOf;
	}

	public sealed class MeshFilter : Component {
		public Mesh sharedMesh;

		/// <summary>This filter's own mesh: the first get copies the shared one and uses the copy from then on, as Unity does.</summary>
		public Mesh mesh {
			get {
				if (sharedMesh != null && sharedMesh.instanceOf != this) {
					sharedMesh = new Mesh { name = sharedMesh.name + " Instance", bounds = sharedMesh.bounds, instanceOf = this };
				}
				return sharedMesh;
			}
			set { sharedMesh = value; }
		}
	}
}
