// Stand-in for Unity's legacy Animation, AnimationState and AnimationClip: named states whose time, speed and weight move with the frame; no pose is sampled.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public enum WrapMode {
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4
	}

	public enum AnimationBlendMode {
		Blend
	}

	public sealed class AnimationClip : Object {
		float seconds;
		public WrapMode wrapMode = WrapMode.Default;

		/// <summary>For the host, which makes placeholder clips with a length.</summary>
		internal AnimationClip(string name, float length) {
			this.name = name;
			seconds = length;
		}

		public float length {
			get { return seconds; }
		}
	}

	/// <summary>One clip's playback in an Animation.</summary>
	public sealed class AnimationState {
		public string name;
		public AnimationClip clip;
		public float time;
		public float speed = 1f;
		public float weight;
		public bool enabled;
		public int layer;
		public AnimationBlendMode blendMode = AnimationBlendMode.Blend;
		public WrapMode wrapMode;
		internal float targetWeight;
		internal float fadeRate;	// weight per second; 0 when not fading

		public float length {
			get { return clip.length; }
		}

		// Moves time by speed, held inside the clip unless it loops; fades weight.
		internal void Advance(float dt) {
			time += speed * dt;
			if (wrapMode != WrapMode.Loop && wrapMode != WrapMode.PingPong) time = Mathf.Clamp(time, 0f, length);
			if (fadeRate > 0f) {
				weight = Mathf.MoveTowards(weight, targetWeight, fadeRate * dt);
				if (weight == targetWeight) fadeRate = 0f;
			}
		}
	}

	public sealed class Animation : Behaviour, IEnumerable {
		List<AnimationState> states = new List<AnimationState>();

		/// <summary>The state of that name; null when there is none.</summary>
		public AnimationState this[string name] {
			get { return states.Find(s => s.name == name); }
		}

		/// <summary>True while any state is enabled.</summary>
		public bool isPlaying {
			get { return states.Exists(s => s.enabled); }
		}

		public void AddClip(AnimationClip clip, string newName) {
			AnimationState s = this[newName];
			if (s == null) {
				s = new AnimationState { name = newName };
				states.Add(s);
			}
			s.clip = clip;
			s.wrapMode = clip.wrapMode;
		}

		AnimationState Find(string name) {
			AnimationState s = this[name];
			if (s == null) Debug.LogWarning("The animation state " + name + " could not be played because it couldn't be found!\nPlease attach an animation clip with the name '" + name + "' or call this function only for existing animations.");
			return s;
		}

		/// <summary>Plays the state at full weight and stops the others of its layer; a playing state is not rewound.</summary>
		public bool Play(string animation) {
			AnimationState s = Find(animation);
			if (s == null) return false;
			foreach (AnimationState o in states) {
				if (o != s && o.layer == s.layer) Stop(o);
			}
			s.enabled = true;
			s.weight = s.targetWeight = 1f;
			s.fadeRate = 0f;
			return true;
		}

		public void Blend(string animation) {
			Blend(animation, 1f, 0.3f);
		}

		public void Blend(string animation, float targetWeight) {
			Blend(animation, targetWeight, 0.3f);
		}

		/// <summary>Enables the state and fades its weight to targetWeight over fadeLength seconds; the others play on.</summary>
		public void Blend(string animation, float targetWeight, float fadeLength) {
			AnimationState s = Find(animation);
			if (s == null) return;
			s.enabled = true;
			s.targetWeight = targetWeight;
			if (fadeLength <= 0f) {
				s.weight = targetWeight;
				s.fadeRate = 0f;
			} else {
				s.fadeRate = Mathf.Abs(targetWeight - s.weight) / fadeLength;
			}
		}

		/// <summary>Stops and rewinds every state.</summary>
		public void Stop() {
			foreach (AnimationState s in states) Stop(s);
		}

		public void Stop(string name) {
			AnimationState s = this[name];
			if (s != null) Stop(s);
		}

		static void Stop(AnimationState s) {
			s.enabled = false;
			s.time = 0f;
			s.weight = 0f;
			s.fadeRate = 0f;
		}

		public IEnumerator GetEnumerator() {
			return states.GetEnumerator();
		}

		/// <summary>Called by the frame loop: each enabled Animation of an active object moves its enabled states on by dt.</summary>
		internal static void AdvanceAll(float dt) {
			foreach (Object o in Engine.Found(typeof(Animation))) {
				Animation a = (Animation)o;
				if (!a.enabled) continue;
				foreach (AnimationState s in a.states) {
					if (s.enabled) s.Advance(dt);
				}
			}
		}
	}
}
