// Stand-in for Unity's Light, LensFlare and GUILayer: switchable components with their settings, as state.
namespace UnityEngine {
	public sealed class Light : Behaviour {
		public Color color = Color.white;
	}

	public sealed class LensFlare : Behaviour {
		public Color color = Color.white;
	}

	/// <summary>Lets a camera draw GUITexture and GUIText; here only its enabled flag.</summary>
	public sealed class GUILayer : Behaviour {
	}
}
