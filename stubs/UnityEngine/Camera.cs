// Stand-in for Unity's Camera: perspective or orthographic projection between world and screen pixels, and finding the main camera; draws nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public sealed class Camera : Behaviour {
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		/// <summary>Normalized viewport on the screen: 0,0 is the bottom left.</summary>
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		float fixedAspect;
		bool aspectSet;

		/// <summary>The viewport in screen pixels; the normalized rect is clipped to the screen, as Unity does.</summary>
		public Rect pixelRect {
			get {
				float x0 = Mathf.Clamp01(rect.xMin), x1 = Mathf.Clamp01(rect.xMax);
				float y0 = Mathf.Clamp01(rect.yMin), y1 = Mathf.Clamp01(rect.yMax);
				return new Rect(x0 * Screen.width, y0 * Screen.height, (x1 - x0) * Screen.width, (y1 - y0) * Screen.height);
			}
		}

		/// <summary>Width over height: of the viewport unless set.</summary>
		public float aspect {
			get {
				if (aspectSet) return fixedAspect;
				Rect p = pixelRect;
				return p.height > 0f ? p.width / p.height : 1f;
			}
			set {
				fixedAspect = value;
				aspectSet = true;
			}
		}

		// Half the view's height at distance 1 (perspective) or in world units (orthographic).
		float HalfHeight(float z) {
			return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
		}

		/// <summary>Pixel x, y over the viewport, and z the distance along the camera's forward; points behind come out mirrored, as in Unity.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(local.z);
			float nx = local.x / (h * aspect), ny = local.y / h;
			Rect p = pixelRect;
			return new Vector3(p.x + (nx + 1f) * 0.5f * p.width, p.y + (ny + 1f) * 0.5f * p.height, local.z);
		}

		/// <summary>The world point at pixel x, y and distance z in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			Rect p = pixelRect;
			float nx = (position.x - p.x) / p.width * 2f - 1f;
			float ny = (position.y - p.y) / p.height * 2f - 1f;
			float h = HalfHeight(position.z);
			Vector3 local = new Vector3(nx * h * aspect, ny * h, position.z);
			return transform.position + transform.rotation * local;
		}

		/// <summary>A ray from the near plane through that pixel (z is ignored).</summary>
		public Ray ScreenPointToRay(Vector3 position) {
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 dir = orthographic ? transform.forward : origin - transform.position;
			return new Ray(origin, dir);
		}

		/// <summary>The first enabled camera tagged MainCamera on an active object.</summary>
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.Tagged("MainCamera")) {
					Camera c = (Camera)go.GetComponent(typeof(Camera));
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		/// <summary>The Unity 3 name of main.</summary>
		public static Camera mainCamera {
			get { return main; }
		}

		/// <summary>Every enabled camera of an active object, in drawing order (depth).</summary>
		public static Camera[] allCameras {
			get {
				List<Camera> list = new List<Camera>();
				foreach (Object o in Engine.Found(typeof(Camera))) {
					if (((Camera)o).enabled) list.Add((Camera)o);
				}
				// OrderBy is stable: equal depths keep scene order.
				return list.OrderBy(c => c.depth).ToArray();
			}
		}
	}
}
