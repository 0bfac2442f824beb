// Stand-in for Unity's GameObject: components, tags, layers, activation and messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool isAsset;
		internal bool keepOnLoad;
		bool selfActive = true;
		Transform trans;

		string objTag = "Untagged";
		public int layer;
		public bool isStatic;

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			this.name = name;
			isAsset = Engine.buildingAssets;
			trans = new Transform();
			trans.Attach(this);
			components.Add(trans);
			if (!isAsset) Engine.Register(this);
		}

		public GameObject(string name, params Type[] types) : this(name) {
			foreach (Type t in types) AddComponent(t);
		}

		public Transform transform {
			get { return trans; }
		}

		public string tag {
			get { return objTag; }
			// Any string is stored as the tag here, while Unity throws when the tag is not defined
			// in its tag manager.
			set {
				objTag = value;
				Engine.Changed();
			}
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return selfActive; }
		}

		public bool activeInHierarchy {
			get {
				if (destroyed || !selfActive) return false;
				Transform p = trans.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		/// <summary>The Unity 3 name of activeSelf.</summary>
		public bool active {
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value) {
			if (selfActive == value) return;
			bool was = activeInHierarchy;
			selfActive = value;
			bool now = activeInHierarchy;
			if (was != now && !isAsset) Engine.ActivationChanged(this, now);
		}

		public bool CompareTag(string t) {
			return tag == t;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(string className) {
			Type t = Engine.FindType(className);
			if (t == null) {
				Debug.LogError("AddComponent: no script named " + className);
				return null;
			}
			return AddComponent(t);
		}

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			Cloner.FillSerialized(c);
			c.Attach(this);
			components.Add(c);
			// Only the first type named by each RequireComponent attribute is checked and added
			// here; Unity also adds the second and third types the attribute can name.
			foreach (object a in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				RequireComponent r = (RequireComponent)a;
				if (r.m_Type0 != null && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			}
			if (!isAsset) Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			}
			return null;
		}

		public Component GetComponent(string type) {
			Type t = Engine.FindType(type);
			return t == null ? null : GetComponent(t);
		}

		public T[] GetComponents<T>() where T : Component {
			return Array.ConvertAll(GetComponents(typeof(T)), c => (T)c);
		}

		public Component[] GetComponents(Type type) {
			return components.FindAll(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component {
			return trans.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			return trans.GetComponentsInChildren<T>();
		}

		public static GameObject Find(string name) {
			if (name.Contains("/")) {
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject go in Engine.SceneObjects()) {
					if (go.trans.parent == null && go.name == parts[0] && go.activeInHierarchy) {
						Transform t = go.trans.Find(parts[1]);
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				}
				return null;
			}
			foreach (GameObject go in Engine.SceneObjects()) {
				if (go.name == name && go.activeInHierarchy) return go;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			// A tag that no object carries, defined or not, just gives an empty array here; Unity
			// throws when the tag is not defined in its tag manager.
			return (GameObject[])Tagged(tag).Clone();
		}

		/// <summary>The active scene objects with that tag, without the copy, for the engine's own loops.</summary>
		internal static GameObject[] Tagged(string tag) {
			GameObject[] cached;
			if (!Engine.tagged.TryGetValue(tag, out cached)) {
				List<GameObject> found = new List<GameObject>();
				foreach (GameObject go in Engine.SceneObjects()) {
					if (go.objTag == tag && go.activeInHierarchy) found.Add(go);
				}
				cached = found.ToArray();
				Engine.tagged[tag] = cached;
			}
			return cached;
		}

		public void SendMessage(string methodName) {
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value) {
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			Messages.Send(new[] { this }, methodName, value, options);
		}

		public void SendMessageUpwards(string methodName) {
			SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessageUpwards(string methodName, object value) {
			SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessageUpwards(string methodName, SendMessageOptions options) {
			SendMessageUpwards(methodName, null, options);
		}

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) {
			List<GameObject> chain = new List<GameObject>();
			for (Transform t = trans; t != null; t = t.parent) chain.Add(t.gameObject);
			Messages.Send(chain, methodName, value, options);
		}

		public void BroadcastMessage(string methodName) {
			BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, object parameter) {
			BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options) {
			BroadcastMessage(methodName, null, options);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) {
			List<GameObject> all = new List<GameObject>();
			trans.CollectHierarchy(all);
			Messages.Send(all, methodName, parameter, options);
		}

		// The old shortcut properties.
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Light light { get { return GetComponent<Light>(); } }
	}

	/// <summary>SendMessage and its relatives: every MonoBehaviour of the active targets with a fitting method.</summary>
	static class Messages {
		internal static void Send(IEnumerable<GameObject> targets, string methodName, object value, SendMessageOptions options) {
			bool received = false;
			foreach (GameObject go in new List<GameObject>(targets)) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed) continue;
					MethodInfo m = Find(mb.GetType(), methodName, value);
					if (m == null) continue;
					received = true;
					Engine.Call(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		static Dictionary<(Type, string), List<MethodInfo>> candidates = new Dictionary<(Type, string), List<MethodInfo>>();

		static MethodInfo Find(Type type, string name, object value) {
			List<MethodInfo> list;
			if (!candidates.TryGetValue((type, name), out list)) {
				list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (m.Name == name) list.Add(m);
					}
				}
				candidates[(type, name)] = list;
			}
			foreach (MethodInfo m in list) {
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) return m;
				if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return m;
			}
			return null;
		}
	}
}
