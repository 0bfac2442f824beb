// Stand-in for Unity's Collider, BoxCollider and MeshCollider: each is an oriented box in its object's local space.
namespace UnityEngine {
	public class Collider : Component {
		bool isEnabled = true;

		public bool isTrigger;

		public bool enabled {
			get { return isEnabled; }
			set { isEnabled = value; }
		}

		/// <summary>The Rigidbody on this object or the nearest parent that has one.</summary>
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		/// <summary>World-space box enclosing the collider.</summary>
		public Bounds bounds {
			get {
				ColliderBox b;
				return GetBox(out b) ? b.Aabb() : new Bounds(transform.position, Vector3.zero);
			}
		}

		// Enabled, on an active scene object, not destroyed.
		internal bool Live {
			get { return isEnabled && !destroyed && gameObject.activeInHierarchy && !gameObject.isAsset; }
		}

		// The collider's shape as a world box; false when it has none.
		internal virtual bool GetBox(out ColliderBox box) {
			box = default(ColliderBox);
			return false;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override bool GetBox(out ColliderBox box) {
			box = ColliderBox.From(transform, center, size);
			return true;
		}
	}

	/// <summary>Stands for the mesh by the box of its MeshFilter's mesh bounds.</summary>
	public class MeshCollider : Collider {
		internal override bool GetBox(out ColliderBox box) {
			box = default(ColliderBox);
			MeshFilter mf = GetComponent<MeshFilter>();
			if (mf == null) return false;
			Mesh mesh = mf.sharedMesh;
			if (mesh == null) return false;
			box = ColliderBox.From(transform, mesh.bounds.center, mesh.bounds.size);
			return true;
		}
	}

	/// <summary>An oriented box in world space: centre, rotation and half extents along its own axes.</summary>
	internal struct ColliderBox {
		public Vector3 center;
		public Quaternion rotation;
		public Vector3 half;

		internal static ColliderBox From(Transform t, Vector3 localCenter, Vector3 localSize) {
			Vector3 s = t.lossyScale;
			ColliderBox b;
			b.center = t.TransformPoint(localCenter);
			b.rotation = t.rotation;
			b.half = new Vector3(Mathf.Abs(localSize.x * s.x), Mathf.Abs(localSize.y * s.y), Mathf.Abs(localSize.z * s.z)) * 0.5f;
			return b;
		}

		public Vector3 Axis(int i) {
			return rotation * (i == 0 ? Vector3.right : i == 1 ? Vector3.up : Vector3.forward);
		}

		public Vector3 ToLocal(Vector3 p) {
			return Quaternion.Inverse(rotation) * (p - center);
		}

		public Bounds Aabb() {
			Vector3 ext = Vector3.zero;
			for (int i = 0; i < 3; i++) {
				Vector3 a = Axis(i) * half[i];
				ext += new Vector3(Mathf.Abs(a.x), Mathf.Abs(a.y), Mathf.Abs(a.z));
			}
			return new Bounds(center, ext * 2f);
		}

		public Vector3 Corner(int k) {
			Vector3 l = new Vector3((k & 1) != 0 ? half.x : -half.x, (k & 2) != 0 ? half.y : -half.y, (k & 4) != 0 ? half.z : -half.z);
			return center + rotation * l;
		}

		public Vector3 ClosestPoint(Vector3 p) {
			Vector3 l = ToLocal(p);
			l = new Vector3(Mathf.Clamp(l.x, -half.x, half.x), Mathf.Clamp(l.y, -half.y, half.y), Mathf.Clamp(l.z, -half.z, half.z));
			return center + rotation * l;
		}

		/// <summary>Entry distance and face normal of a ray; a ray starting strictly inside misses.</summary>
		public bool Raycast(Vector3 origin, Vector3 dir, float maxDistance, out float distance, out Vector3 normal) {
			distance = 0f;
			normal = Vector3.zero;
			Vector3 o = ToLocal(origin), d = Quaternion.Inverse(rotation) * dir;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int face = -1;
			float faceSign = 0f;
			for (int i = 0; i < 3; i++) {
				if (Mathf.Abs(d[i]) < 1e-9f) {
					if (Mathf.Abs(o[i]) > half[i]) return false;
					continue;
				}
				float t1 = (-half[i] - o[i]) / d[i], t2 = (half[i] - o[i]) / d[i];
				float enter = Mathf.Min(t1, t2), exit = Mathf.Max(t1, t2);
				if (enter > tmin) {
					tmin = enter;
					face = i;
					faceSign = d[i] > 0f ? -1f : 1f;
				}
				if (exit < tmax) tmax = exit;
			}
			if (face < 0 || tmin > tmax || tmin < 0f || tmin > maxDistance) return false;
			distance = tmin;
			normal = Axis(face) * faceSign;
			return true;
		}

		/// <summary>Separating-axis test of two oriented boxes.</summary>
		public bool Overlaps(ColliderBox b) {
			Vector3 t = b.center - center;
			for (int i = 0; i < 3; i++) {
				if (Separates(Axis(i), t, b)) return false;
				if (Separates(b.Axis(i), t, b)) return false;
			}
			for (int i = 0; i < 3; i++) {
				for (int j = 0; j < 3; j++) {
					Vector3 axis = Vector3.Cross(Axis(i), b.Axis(j));
					if (axis.sqrMagnitude > 1e-8f && Separates(axis, t, b)) return false;
				}
			}
			return true;
		}

		float Radius(Vector3 axis) {
			return half.x * Mathf.Abs(Vector3.Dot(Axis(0), axis)) + half.y * Mathf.Abs(Vector3.Dot(Axis(1), axis)) + half.z * Mathf.Abs(Vector3.Dot(Axis(2), axis));
		}

		bool Separates(Vector3 axis, Vector3 t, ColliderBox b) {
			return Mathf.Abs(Vector3.Dot(t, axis)) > Radius(axis) + b.Radius(axis) + 1e-5f;
		}

		/// <summary>A copy at least 2*minHalf thick on each axis, grown away from its upper face (so a flat mesh is solid below).</summary>
		public ColliderBox Thickened(float minHalf) {
			ColliderBox b = this;
			for (int i = 0; i < 3; i++) {
				if (half[i] >= minHalf) continue;
				Vector3 a = Axis(i);
				float down = a.y >= 0f ? -1f : 1f;
				b.center += a * down * (minHalf - half[i]);
				Vector3 h = b.half;
				h[i] = minHalf;
				b.half = h;
			}
			return b;
		}

		/// <summary>For a point inside: how deep and which way out (floor faces preferred when shallow).</summary>
		public bool Penetration(Vector3 p, float floorDepth, out float depth, out Vector3 normal) {
			depth = 0f;
			normal = Vector3.zero;
			Vector3 l = ToLocal(p);
			float best = float.PositiveInfinity, floorBest = float.PositiveInfinity;
			Vector3 bestN = Vector3.zero, floorN = Vector3.zero;
			for (int i = 0; i < 3; i++) {
				float d = half[i] - Mathf.Abs(l[i]);
				if (d <= 0f) return false;
				Vector3 n = Axis(i) * (l[i] >= 0f ? 1f : -1f);
				if (d < best) {
					best = d;
					bestN = n;
				}
				// The face on the side the point is nearest; its opposite is deeper.
				if (n.y > 0.7f && d < floorBest) {
					floorBest = d;
					floorN = n;
				}
			}
			if (floorBest <= floorDepth) {
				best = floorBest;
				bestN = floorN;
			}
			depth = best;
			normal = bestN;
			return true;
		}
	}
}
