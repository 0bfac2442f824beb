// Stand-in for Unity's Component, Behaviour and their shortcuts to the object they sit on.
using System;

namespace UnityEngine {
	public class Component : Object {
		GameObject owner;

		internal virtual void Attach(GameObject go) {
			owner = go;
		}

		/// <summary>
		/// After the component is destroyed this still hands back its object, whereas Unity throws
		/// a MissingReferenceException.
		/// </summary>
		public GameObject gameObject {
			get { return owner; }
		}

		public Transform transform {
			get { return owner.transform; }
		}

		public string tag {
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public T GetComponent<T>() where T : Component {
			return owner.GetComponent<T>();
		}

		public Component GetComponent(Type type) {
			return owner.GetComponent(type);
		}

		public Component GetComponent(string type) {
			return owner.GetComponent(type);
		}

		public T[] GetComponents<T>() where T : Component {
			return owner.GetComponents<T>();
		}

		public T GetComponentInChildren<T>() where T : Component {
			return owner.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			return owner.GetComponentsInChildren<T>();
		}

		/// <summary>
		/// A tag that was never defined simply compares unequal in this stub, unlike Unity, which
		/// throws for a tag not defined in the project.
		/// </summary>
		public bool CompareTag(string t) {
			return owner.tag == t;
		}

		public void SendMessage(string methodName) {
			owner.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value) {
			owner.SendMessage(methodName, value);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			owner.SendMessage(methodName, value, options);
		}

		public void SendMessageUpwards(string methodName) {
			owner.SendMessageUpwards(methodName);
		}

		public void SendMessageUpwards(string methodName, object value) {
			owner.SendMessageUpwards(methodName, value);
		}

		public void SendMessageUpwards(string methodName, SendMessageOptions options) {
			owner.SendMessageUpwards(methodName, options);
		}

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) {
			owner.SendMessageUpwards(methodName, value, options);
		}

		public void BroadcastMessage(string methodName) {
			owner.BroadcastMessage(methodName);
		}

		public void BroadcastMessage(string methodName, object parameter) {
			owner.BroadcastMessage(methodName, parameter);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options) {
			owner.BroadcastMessage(methodName, options);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) {
			owner.BroadcastMessage(methodName, parameter, options);
		}

		// The old shortcut properties.
		public Camera camera { get { return owner.camera; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.collider; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public AudioSource audio { get { return owner.audio; } }
		public Animation animation { get { return owner.animation; } }
		public Light light { get { return owner.light; } }
	}

	/// <summary>A component that can be switched on and off.</summary>
	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				Engine.EnabledChanged(this);
			}
		}

		internal void SetEnabledRaw(bool value) {
			isEnabled = value;
		}
	}
}
