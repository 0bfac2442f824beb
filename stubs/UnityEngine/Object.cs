// Stand-in for Unity's Object: names, Unity's null rules for destroyed objects, Instantiate, Destroy and finding.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		static int nextId = 1;
		internal int instanceId = nextId++;
		internal bool destroyed;
		string objName = "";

		public string name {
			get {
				Component c = this as Component;
				return c != null && !ReferenceEquals(c.gameObject, null) ? c.gameObject.name : objName;
			}
			set {
				Component c = this as Component;
				if (c != null && !ReferenceEquals(c.gameObject, null)) c.gameObject.name = value;
				else objName = value;
			}
		}

		public int GetInstanceID() {
			return instanceId;
		}

		static bool IsNull(Object o) {
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return !IsNull(o);
		}

		public override bool Equals(object o) {
			return o is Object ? this == (Object)o : (o == null && destroyed);
		}

		public override int GetHashCode() {
			return instanceId;
		}

		public override string ToString() {
			return name + " (" + GetType().FullName + ")";
		}

		public static Object Instantiate(Object original) {
			return Cloner.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Cloner.Clone(original, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object {
			return (T)Cloner.Clone(original, null, null);
		}

		/// <summary>
		/// This stub has no DestroyImmediate or FindObjectOfType, both of which Unity's Object
		/// provides.
		/// </summary>
		public static void Destroy(Object obj) {
			Engine.Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t) {
			Engine.Destroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject;
			if (target is Component) go = ((Component)target).gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		/// <summary>Active components (or objects) of that type in the scene; assets are left out.</summary>
		public static Object[] FindObjectsOfType(Type type) {
			return (Object[])Engine.Found(type).Clone();
		}

		internal static Object[] Find(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.SceneObjects()) {
				if (!go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
				foreach (Component c in go.components) {
					if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
				}
			}
			return found.ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
		}
	}
}
