// Stand-in for Unity's Transform: the parent/child hierarchy and local and world poses.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public enum Space {
		World,
		Self
	}

	public class Transform : Component, IEnumerable {
		Transform parentTransform;
		List<Transform> children = new List<Transform>();

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal Transform() {
		}

		public Transform parent {
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				Vector3 ps = newParent != null ? newParent.lossyScale : Vector3.one;
				localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
			}
			bool nowActive = gameObject.activeInHierarchy;
			Engine.Changed();
			if (wasActive != nowActive && !gameObject.isAsset) Engine.ActivationChanged(gameObject, nowActive);
		}

		internal void RemoveChild(Transform child) {
			children.Remove(child);
			child.parentTransform = null;
		}

		public Transform root {
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			// Unlike Unity, which throws a UnityException ("Transform child out of bounds") for an
			// index outside 0..childCount-1, this stub lets the List indexer throw
			// ArgumentOutOfRangeException.
			return children[index];
		}

		public IEnumerator GetEnumerator() {
			return new List<Transform>(children).GetEnumerator();
		}

		/// <summary>A child by name, or by a path of names separated by '/'.</summary>
		public Transform Find(string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				Transform next = null;
				foreach (Transform c in t.children) {
					if (c.name == part && !c.destroyed) {
						next = c;
						break;
					}
				}
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) {
			return Find(name);
		}

		internal void CollectHierarchy(List<GameObject> list) {
			list.Add(gameObject);
			foreach (Transform c in children.ToArray()) c.CollectHierarchy(list);
		}

		public new T GetComponentInChildren<T>() where T : Component {
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public new T[] GetComponentsInChildren<T>() where T : Component {
			List<GameObject> all = new List<GameObject>();
			CollectHierarchy(all);
			List<T> found = new List<T>();
			foreach (GameObject g in all) {
				if (g.activeInHierarchy || g.isAsset) found.AddRange(g.GetComponents<T>());
			}
			return found.ToArray();
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		/// <summary>
		/// This stub multiplies the scales axis by axis and ignores the rotations between them.
		/// Unity derives lossyScale from the world matrix, so the two differ when a child is
		/// rotated under a parent with non-uniform scale.
		/// </summary>
		public Vector3 lossyScale {
			get {
				Vector3 p = parentTransform == null ? Vector3.one : parentTransform.lossyScale;
				return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			}
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 right {
			get { return rotation * Vector3.right; }
			set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
		}

		public Vector3 up {
			get { return rotation * Vector3.up; }
			set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
		}

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentTransform == null ? local : parentTransform.TransformPoint(local);
		}

		public Vector3 TransformPoint(float x, float y, float z) {
			return TransformPoint(new Vector3(x, y, z));
		}

		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 inParent = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (inParent - localPosition);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}

		public Vector3 TransformDirection(Vector3 d) {
			return rotation * d;
		}

		public Vector3 TransformDirection(float x, float y, float z) {
			return TransformDirection(new Vector3(x, y, z));
		}

		public Vector3 InverseTransformDirection(Vector3 d) {
			return Quaternion.Inverse(rotation) * d;
		}

		public Vector3 InverseTransformDirection(float x, float y, float z) {
			return InverseTransformDirection(new Vector3(x, y, z));
		}

		public void Translate(Vector3 translation) {
			Translate(translation, Space.Self);
		}

		public void Translate(Vector3 translation, Space relativeTo) {
			position += relativeTo == Space.World ? translation : TransformDirection(translation);
		}

		public void Rotate(Vector3 eulerAngles) {
			Rotate(eulerAngles, Space.Self);
		}

		public void Rotate(Vector3 eulerAngles, Space relativeTo) {
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}

		public void Rotate(float x, float y, float z) {
			Rotate(new Vector3(x, y, z), Space.Self);
		}

		public void Rotate(Vector3 axis, float angle) {
			Rotate(axis, angle, Space.Self);
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo) {
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			if (relativeTo == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}

		/// <summary>The old rotation about a local axis, by an angle in radians.</summary>
		public void RotateAroundLocal(Vector3 axis, float angle) {
			localRotation = localRotation * Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis);
		}

		public void LookAt(Transform target) {
			LookAt(target.position, Vector3.up);
		}

		public void LookAt(Transform target, Vector3 worldUp) {
			LookAt(target.position, worldUp);
		}

		public void LookAt(Vector3 worldPosition) {
			LookAt(worldPosition, Vector3.up);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude < 1e-12f) return;
			rotation = Quaternion.LookRotation(dir, worldUp);
		}
	}
}
