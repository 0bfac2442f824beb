// Stand-in for Unity's MonoBehaviour: the script base class with Invoke and coroutines.
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;
		internal bool onEnableCalled;

		public void Invoke(string methodName, float time) {
			Engine.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke() {
			Engine.CancelInvoke(this, null);
		}

		public void CancelInvoke(string methodName) {
			Engine.CancelInvoke(this, methodName);
		}

		public bool IsInvoking(string methodName) {
			return Engine.IsInvoking(this, methodName);
		}

		/// <summary>
		/// Unlike Unity's MonoBehaviour, this stub has no StopCoroutine or StopAllCoroutines.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			return Engine.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value) {
			System.Reflection.MethodInfo m = Engine.FindMethod(GetType(), methodName, value != null);
			if (m == null) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return StartCoroutine((IEnumerator)m.Invoke(this, value != null ? new[] { value } : null));
		}
	}

	public class YieldInstruction {
	}

	/// <summary>Suspends a coroutine for that many seconds of game time.</summary>
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>A running coroutine; yielding it waits until it ends.</summary>
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal float resumeTime;
		internal Coroutine waitingFor;
		internal int lastFrame;
	}

	public enum SendMessageOptions {
		RequireReceiver,
		DontRequireReceiver
	}
}
