// Stand-in for Unity's immediate-mode GUI (GUI, GUIStyle, GUIStyleState, GUISkin, Font): each frame's calls are recorded for the host, which also presses buttons and types text.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Font : Object {
		public Font() {
		}

		public Font(string name) {
			this.name = name;
		}
	}

	[Serializable]
	public sealed class GUIStyleState {
		public Color textColor = Color.black;
	}

	[Serializable]
	public sealed class GUIStyle {
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
	}

	public sealed class GUISkin : Object {
		public Font font;
		public GUIStyle label = new GUIStyle { name = "label" };
		public GUIStyle button = new GUIStyle { name = "button" };
		public GUIStyle window = new GUIStyle { name = "window" };
		public GUIStyle textField = new GUIStyle { name = "textfield" };
	}

	/// <summary>One GUI call of a frame, as the host prints it.</summary>
	internal sealed class GUIRecord {
		public string kind;
		/// <summary>The rect as passed, relative to the window it was drawn in.</summary>
		public Rect rect;
		/// <summary>The rect on the screen.</summary>
		public Rect screenRect;
		public string text;
		/// <summary>Title of the window the call was drawn in; null at the top level.</summary>
		public string window;
		public int windowId = -1;
		public Color color;
		public Texture texture;

		public override string ToString() {
			string s = kind + " " + screenRect;
			if (text != null) s += " \"" + text.Replace("\n", "\\n") + "\"";
			if (texture != null) s += " texture " + texture.name;
			if (window != null) s += " in window \"" + window + "\"";
			return s;
		}
	}

	public static class GUI {
		public delegate void WindowFunction(int id);

		static GUISkin defaultSkin;
		static GUISkin currentSkin;
		static List<GUIRecord> recording = new List<GUIRecord>();
		static List<string> presses = new List<string>();
		static string typed;
		static GUIRecord currentWindow;

		/// <summary>The calls of the last finished frame.</summary>
		internal static List<GUIRecord> lastFrame = new List<GUIRecord>();

		public static Color color = Color.white;
		public static int depth;

		static GUI() {
			Engine.Resetting += Reset;
		}

		public static GUISkin skin {
			get {
				if (currentSkin == null) {
					if (defaultSkin == null) defaultSkin = new GUISkin { name = "Default Skin" };
					currentSkin = defaultSkin;
				}
				return currentSkin;
			}
			set { currentSkin = value; }
		}

		static GUIRecord Record(string kind, Rect position, string text, Texture texture) {
			GUIRecord r = new GUIRecord { kind = kind, rect = position, screenRect = position, text = text, texture = texture, color = color };
			if (currentWindow != null) {
				r.window = currentWindow.text;
				r.windowId = currentWindow.windowId;
				r.screenRect = new Rect(position.x + currentWindow.rect.x, position.y + currentWindow.rect.y, position.width, position.height);
			}
			recording.Add(r);
			return r;
		}

		public static void Label(Rect position, string text) {
			Label(position, text, skin.label);
		}

		public static void Label(Rect position, string text, GUIStyle style) {
			Record("Label", position, text, null);
		}

		public static bool Button(Rect position, string text) {
			return Button(position, text, skin.button);
		}

		/// <summary>True once, on the first frame after the host pressed a button with this label.</summary>
		public static bool Button(Rect position, string text, GUIStyle style) {
			Record("Button", position, text, null);
			return presses.Remove(text);
		}

		public static string TextField(Rect position, string text, int maxLength) {
			return TextField(position, text, maxLength, skin.textField);
		}

		/// <summary>What the host typed, if it did since the last text field; else the text passed in; either cut to maxLength.</summary>
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style) {
			if (typed != null) {
				text = typed;
				typed = null;
			}
			if (text == null) text = "";
			if (maxLength >= 0 && text.Length > maxLength) text = text.Substring(0, maxLength);
			Record("TextField", position, text, null);
			return text;
		}

		/// <summary>Draws a window and, inside it, what the function draws; returns its rect (windows are not dragged here).</summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) {
			GUIRecord w = Record("Window", clientRect, text, null);
			w.windowId = id;
			GUIRecord outer = currentWindow;
			currentWindow = w;
			try {
				func(id);
			} finally {
				currentWindow = outer;
			}
			return clientRect;
		}

		public static void DrawTexture(Rect position, Texture image) {
			if (image == null) {
				Debug.LogWarning("null texture passed to GUI.DrawTexture");
				return;
			}
			Record("DrawTexture", position, null, image);
		}

		// The frame loop's hooks around the OnGUI calls.
		internal static void BeginFrame() {
			recording = new List<GUIRecord>();
			currentWindow = null;
			color = Color.white;
			currentSkin = null;
			depth = 0;
		}

		internal static void EndFrame() {
			lastFrame = recording;
			currentWindow = null;
		}

		/// <summary>The host presses the button with that label: the next Button drawn with it returns true.</summary>
		internal static void Press(string label) {
			presses.Add(label);
		}

		/// <summary>The host types into the text field on screen: the next TextField drawn returns it.</summary>
		internal static void Type(string text) {
			typed = text;
		}

		internal static void Reset() {
			defaultSkin = null;
			currentSkin = null;
			recording = new List<GUIRecord>();
			lastFrame = new List<GUIRecord>();
			presses.Clear();
			typed = null;
			currentWindow = null;
			color = Color.white;
			depth = 0;
		}
	}
}
