// The engine's core loop for the stand-in: scene objects, the script lifecycle, the frame, Invokes, coroutines, destruction and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		class Invocation {
			public MonoBehaviour target;
			public string method;
			public float due;
			public float repeat;
		}

		class Doomed {
			public Object target;
			public float due;
		}

		static List<GameObject> sceneObjects = new List<GameObject>();
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Invocation> invokes = new List<Invocation>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Doomed> doomed = new List<Doomed>();
		static List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static Dictionary<(Type, string, bool), MethodInfo> methodCache = new Dictionary<(Type, string, bool), MethodInfo>();
		static Dictionary<MethodInfo, Func<object, object>> invokers = new Dictionary<MethodInfo, Func<object, object>>();
		static int deferDepth;
		static List<GameObject> sceneSnapshot;
		static int snapshotVersion = -1;
		/// <summary>Counts changes to what is in the scene and active, so finds can reuse their last answer.</summary>
		internal static int version;
		static Dictionary<Type, Object[]> found = new Dictionary<Type, Object[]>();
		internal static Dictionary<string, GameObject[]> tagged = new Dictionary<string, GameObject[]>();
		static string pendingScene;
		static float fixedAccum;

		/// <summary>True while the host builds prefab assets: objects made then are assets, not scene objects.</summary>
		public static bool buildingAssets;
		public static int frameCount;
		public static string currentScene = "";
		public static int currentSceneIndex = -1;
		public static bool quitRequested;
		/// <summary>Called as the engine resets between runs, so the plug-ins can clear their statics.</summary>
		public static event Action Resetting;

		/// <summary>Clears all engine state, as a fresh start of the player.</summary>
		public static void Reset() {
			sceneObjects.Clear();
			behaviours.Clear();
			invokes.Clear();
			coroutines.Clear();
			doomed.Clear();
			pendingAwake.Clear();
			scenes.Clear();
			deferDepth = 0;
			Changed();
			pendingScene = null;
			fixedAccum = 0f;
			buildingAssets = false;
			frameCount = 0;
			currentScene = "";
			currentSceneIndex = -1;
			quitRequested = false;
			Time.Reset();
			Random.Reset();
			PlayerPrefs.DeleteAll();
			Resources.Clear();
			Application.Reset();
			if (Resetting != null) Resetting();
		}

		public static void RegisterScene(string name, Action build) {
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		internal static string SceneName(int index) {
			return index >= 0 && index < scenes.Count ? scenes[index].Key : null;
		}

		internal static void RequestLoad(string name) {
			pendingScene = name;
		}

		/// <summary>Destroys every scene object but those kept on load, then builds the scene.</summary>
		public static void LoadScene(string name) {
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0) {
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in sceneObjects.ToArray()) {
				if (go.transform.parent == null && !go.keepOnLoad && !go.destroyed) DestroyNow(go);
			}
			invokes.RemoveAll(i => i.target.destroyed);
			currentScene = name;
			currentSceneIndex = index;
			Time.LevelLoaded();
			if (SceneLoading != null) SceneLoading(name);
			BeginDefer();
			try {
				scenes[index].Value();
			} finally {
				EndDefer();
			}
		}

		/// <summary>Told the name of each scene as it loads (the host prints it).</summary>
		public static event Action<string> SceneLoading;

		internal static void Register(GameObject go) {
			sceneObjects.Add(go);
			Changed();
		}

		internal static void Changed() {
			version++;
			found.Clear();
			tagged.Clear();
		}

		/// <summary>FindObjectsOfType without the copy, for the engine's own loops.</summary>
		internal static Object[] Found(Type type) {
			Object[] cached;
			if (!found.TryGetValue(type, out cached)) {
				cached = Object.Find(type);
				found[type] = cached;
			}
			return cached;
		}

		/// <summary>The scene's objects as of the last change; callers must not change the list.</summary>
		internal static List<GameObject> SceneObjects() {
			if (snapshotVersion != version) {
				sceneObjects.RemoveAll(g => g.destroyed);
				sceneSnapshot = new List<GameObject>(sceneObjects);
				snapshotVersion = version;
			}
			return sceneSnapshot;
		}

		internal static Type FindType(string name) {
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}

		// Awake and OnEnable wait while a scene or a clone is being put together, as Unity sets the fields first.
		internal static void BeginDefer() {
			deferDepth++;
		}

		internal static void EndDefer() {
			if (--deferDepth > 0) return;
			while (pendingAwake.Count > 0) {
				MonoBehaviour[] batch = pendingAwake.ToArray();
				pendingAwake.Clear();
				foreach (MonoBehaviour mb in batch) Wake(mb);
			}
		}

		internal static void ComponentAdded(Component c) {
			Changed();
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			behaviours.Add(mb);
			if (!c.gameObject.activeInHierarchy) return;
			if (deferDepth > 0) pendingAwake.Add(mb);
			else Wake(mb);
		}

		static void Wake(MonoBehaviour mb) {
			if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			if (!mb.awoken) {
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabled && !mb.onEnableCalled && mb.gameObject.activeInHierarchy) {
				mb.onEnableCalled = true;
				Call(mb, "OnEnable");
			}
		}

		static void Sleep(MonoBehaviour mb) {
			if (mb.onEnableCalled) {
				mb.onEnableCalled = false;
				Call(mb, "OnDisable");
			}
		}

		internal static void ActivationChanged(GameObject go, bool now) {
			Changed();
			List<GameObject> all = new List<GameObject>();
			go.transform.CollectHierarchy(all);
			foreach (GameObject g in all) {
				if (g.activeInHierarchy != now) continue;
				foreach (Component c in g.components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed) continue;
					if (now) {
						if (deferDepth > 0) pendingAwake.Add(mb);
						else Wake(mb);
					} else {
						Sleep(mb);
						StopCoroutines(mb);
					}
				}
			}
		}

		internal static void EnabledChanged(Behaviour b) {
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || mb.destroyed || !mb.gameObject.activeInHierarchy || !mb.awoken) return;
			if (mb.enabled) Wake(mb);
			else Sleep(mb);
		}

		internal static MethodInfo FindMethod(Type type, string name, bool oneArg) {
			(Type, string, bool) key = (type, name, oneArg);
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters().Length == (oneArg ? 1 : 0)) {
						found = m;
						break;
					}
				}
			}
			methodCache[key] = found;
			return found;
		}

		/// <summary>Calls a script's callback by name, if it has one; an exception is logged and the frame goes on.</summary>
		internal static object Call(MonoBehaviour mb, string name, params object[] args) {
			MethodInfo m = FindMethod(mb.GetType(), name, args.Length == 1);
			return m == null ? null : Call(mb, m, args);
		}

		/// <summary>Calls that method of the script; an exception is logged and the frame goes on, an IEnumerator it returns runs as a coroutine.</summary>
		internal static object Call(MonoBehaviour mb, MethodInfo m, object[] args) {
			try {
				object result = args == null || args.Length == 0 ? Invoker(m)(mb) : m.Invoke(mb, args);
				if (result is IEnumerator) return StartCoroutine(mb, (IEnumerator)result);
				return result;
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			} catch (Exception e) {
				Debug.LogException(e);
			}
			return null;
		}

		// A compiled call of a method without parameters, as reflection's Invoke is slow for every frame.
		static Func<object, object> Invoker(MethodInfo m) {
			Func<object, object> call;
			if (invokers.TryGetValue(m, out call)) return call;
			ParameterExpression target = Expression.Parameter(typeof(object));
			Expression body = Expression.Call(Expression.Convert(target, m.DeclaringType), m);
			body = m.ReturnType == typeof(void) ? (Expression)Expression.Block(body, Expression.Constant(null)) : Expression.Convert(body, typeof(object));
			call = Expression.Lambda<Func<object, object>>(body, target).Compile();
			invokers[m] = call;
			return call;
		}

		static bool Runs(MonoBehaviour mb) {
			return !mb.destroyed && mb.enabled && mb.awoken && mb.gameObject.activeInHierarchy;
		}

		static void RunStarts() {
			for (int i = 0; i < behaviours.Count; i++) {
				MonoBehaviour mb = behaviours[i];
				if (!mb.started && Runs(mb)) {
					mb.started = true;
					Call(mb, "Start");
				}
			}
		}

		// The list only grows during a frame, so those added meanwhile wait for the next one.
		static void CallAll(string name) {
			for (int i = 0, n = behaviours.Count; i < n; i++) {
				MonoBehaviour mb = behaviours[i];
				if (mb.started && Runs(mb)) Call(mb, name);
			}
		}

		/// <summary>Sends a callback to every script of the active scene objects, as the player does for OnApplicationPause.</summary>
		public static void CallEverywhere(string name, params object[] args) {
			foreach (MonoBehaviour mb in behaviours.ToArray()) {
				if (!mb.destroyed && mb.awoken && mb.gameObject.activeInHierarchy) Call(mb, name, args);
			}
		}

		/// <summary>Runs one frame of dt seconds.</summary>
		public static void Frame(float dt) {
			frameCount++;
			Time.BeginFrame(dt);
			RunStarts();
			fixedAccum += dt;
			while (fixedAccum >= Time.fixedDeltaTime - 1e-6f) {
				fixedAccum -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				RunStarts();
				CallAll("FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
				Time.inFixedStep = false;
			}
			RunStarts();
			CallAll("Update");
			RunInvokes();
			RunCoroutines();
			Animation.AdvanceAll(dt);
			CallAll("LateUpdate");
			GUI.BeginFrame();
			CallAll("OnGUI");
			GUI.EndFrame();
			RunDestroys();
			behaviours.RemoveAll(b => b.destroyed);
			if (pendingScene != null) {
				string next = pendingScene;
				pendingScene = null;
				LoadScene(next);
			}
		}

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat) {
			invokes.Add(new Invocation { target = mb, method = method, due = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string method) {
			invokes.RemoveAll(i => i.target == (object)mb && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour mb, string method) {
			return invokes.Exists(i => i.target == (object)mb && i.method == method);
		}

		// Invokes go on while the script is disabled or its object inactive.
		static void RunInvokes() {
			foreach (Invocation inv in invokes.ToArray()) {
				if (inv.target.destroyed) {
					invokes.Remove(inv);
					continue;
				}
				if (inv.due > Time.time + 1e-5f || !invokes.Contains(inv)) continue;
				if (inv.repeat > 0f) inv.due += inv.repeat;
				else invokes.Remove(inv);
				MethodInfo m = FindMethod(inv.target.GetType(), inv.method, false);
				if (m == null) {
					Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
					continue;
				}
				try {
					m.Invoke(inv.target, null);
				} catch (TargetInvocationException e) {
					Debug.LogException(e.InnerException);
				}
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine) {
			if (!mb.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = mb, routine = routine };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour mb) {
			foreach (Coroutine co in coroutines) {
				if (co.owner == (object)mb) co.done = true;
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void Step(Coroutine co) {
			co.lastFrame = frameCount;
			bool more;
			try {
				more = co.routine.MoveNext();
			} catch (Exception e) {
				Debug.LogException(e);
				more = false;
			}
			if (!more) {
				co.done = true;
				return;
			}
			object y = co.routine.Current;
			co.waitingFor = null;
			co.resumeTime = 0f;
			// Only WaitForSeconds and Coroutine are told apart. Any other yielded value, including
			// a nested IEnumerator, WaitForEndOfFrame or WaitForFixedUpdate, resumes on the next
			// frame's coroutine pass. Unity instead runs a yielded IEnumerator as a coroutine of
			// its own and resumes those two waits at the frame's end or after a fixed step.
			if (y is WaitForSeconds) co.resumeTime = Time.time + ((WaitForSeconds)y).seconds;
			else if (y is Coroutine) co.waitingFor = (Coroutine)y;
		}

		static void RunCoroutines() {
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) {
					co.done = true;
					continue;
				}
				if (co.lastFrame == frameCount) continue;
				if (co.resumeTime > Time.time + 1e-5f) continue;
				if (co.waitingFor != null && !co.waitingFor.done) continue;
				Step(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void Destroy(Object obj, float t) {
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			doomed.Add(new Doomed { target = obj, due = Time.time + t });
		}

		static void RunDestroys() {
			foreach (Doomed d in doomed.ToArray()) {
				if (d.due > Time.time + 1e-5f) continue;
				doomed.Remove(d);
				DestroyNow(d.target);
			}
		}

		internal static void DestroyNow(Object obj) {
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			Changed();
			GameObject go = obj as GameObject;
			if (go != null) {
				List<GameObject> all = new List<GameObject>();
				go.transform.CollectHierarchy(all);
				foreach (GameObject g in all) {
					foreach (Component c in g.components.ToArray()) Unload(c);
				}
				foreach (GameObject g in all) g.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.RemoveChild(go.transform);
				return;
			}
			Component comp = obj as Component;
			if (comp != null) {
				if (comp is Transform) {
					Debug.LogError("Can't destroy Transform component of '" + comp.name + "'.");
					return;
				}
				Unload(comp);
				comp.gameObject.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		static void Unload(Component c) {
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !mb.destroyed) {
				Sleep(mb);
				if (mb.awoken) Call(mb, "OnDestroy");
				StopCoroutines(mb);
				CancelInvoke(mb, null);
			}
			c.destroyed = true;
		}
	}
}
