// Stand-in for Unity's TextMesh: the 3D text's state (drawn by the MeshRenderer beside it, which the host checks).
namespace UnityEngine {
	public sealed class TextMesh : Component {
		public string text = "";
		public Color color = Color.white;
		public Font font;
	}
}
