// Stand-in for Unity's Material: named colour and texture properties, as state.
using System.Collections.Generic;

namespace UnityEngine {
	public class Material : Object {
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		/// <summary>The renderer this material is the own instance of (see Renderer.material).</summary>
		internal Renderer instanceOf;

		/// <summary>For the host, which builds materials in code (a shader's _Color starts white).</summary>
		internal Material(string name) {
			this.name = name;
			colors["_Color"] = Color.white;
		}

		/// <summary>A copy of the source's properties.</summary>
		public Material(Material source) {
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
		}

		public Color color {
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture {
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetColor(string propertyName, Color color) {
			colors[propertyName] = color;
		}

		public Color GetColor(string propertyName) {
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : new Color(0f, 0f, 0f, 0f);
		}

		public void SetTexture(string propertyName, Texture texture) {
			textures[propertyName] = texture;
		}

		public Texture GetTexture(string propertyName) {
			Texture t;
			return textures.TryGetValue(propertyName, out t) ? t : null;
		}
	}
}
