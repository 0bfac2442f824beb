// Stand-in for Unity's Texture and Texture2D: a size and a name, no pixels.
namespace UnityEngine {
	public class Texture : Object {
		int w, h;

		protected Texture() {
		}

		internal Texture(int width, int height) {
			w = width;
			h = height;
		}

		public int width {
			get { return w; }
		}

		public int height {
			get { return h; }
		}
	}

	public sealed class Texture2D : Texture {
		public Texture2D(int width, int height) : base(width, height) {
		}
	}
}
