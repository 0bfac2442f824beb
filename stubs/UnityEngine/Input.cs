// Stand-in for Unity's Input: the device's tilt, axes and touches, fed by the host between frames; the phone has no mouse.
using System.Collections.Generic;

namespace UnityEngine {
	public enum TouchPhase {
		Began,
		Moved,
		Stationary,
		Ended
	}

	/// <summary>One finger on the screen, in pixels from the bottom left.</summary>
	public struct Touch {
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		/// <summary>Movement since the last frame.</summary>
		public Vector2 deltaPosition { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input {
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] current = new Touch[0];

		static Input() {
			Engine.Resetting += Reset;
		}

		/// <summary>The device's acceleration in g; lying flat, face up, it reads (0, 0, -1).</summary>
		public static Vector3 acceleration { get; internal set; }

		/// <summary>The phone has no mouse: it stays at the corner and no button goes down or up.</summary>
		public static Vector3 mousePosition {
			get { return Vector3.zero; }
		}

		/// <summary>An axis's value as the host holds it; 0 when it holds none.</summary>
		public static float GetAxis(string axisName) {
			float v;
			return axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		public static Touch[] touches {
			get { return (Touch[])current.Clone(); }
		}

		public static int touchCount {
			get { return current.Length; }
		}

		public static bool GetMouseButtonDown(int button) {
			return false;
		}

		public static bool GetMouseButtonUp(int button) {
			return false;
		}

		internal static void SetAxis(string axisName, float value) {
			axes[axisName] = Mathf.Clamp(value, -1f, 1f);
		}

		/// <summary>This frame's touches; a moved finger's deltaPosition, when not given, is worked out from the last frame.</summary>
		internal static void SetTouches(Touch[] t) {
			Touch[] next = (Touch[])t.Clone();
			for (int i = 0; i < next.Length; i++) {
				if (next[i].phase != TouchPhase.Moved || next[i].deltaPosition != Vector2.zero) continue;
				foreach (Touch old in current) {
					if (old.fingerId == next[i].fingerId) next[i].deltaPosition = next[i].position - old.position;
				}
			}
			current = next;
		}

		internal static void Reset() {
			axes.Clear();
			current = new Touch[0];
			acceleration = Vector3.zero;
		}
	}
}
