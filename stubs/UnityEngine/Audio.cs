// Stand-in for Unity's AudioSource, AudioClip and AudioListener: playback is timed in game time (faster at higher pitch), nothing is heard.
namespace UnityEngine {
	public enum AudioVelocityUpdateMode {
		Auto,
		Fixed,
		Dynamic
	}

	public sealed class AudioClip : Object {
		float seconds;

		/// <summary>For the host, which makes placeholder clips with a length.</summary>
		internal AudioClip(string name, float length) {
			this.name = name;
			seconds = length;
		}

		/// <summary>Seconds at pitch 1.</summary>
		public float length {
			get { return seconds; }
		}
	}

	public sealed class AudioSource : Behaviour {
		public AudioClip clip;
		public bool mute;
		public bool loop;
		public AudioVelocityUpdateMode velocityUpdateMode = AudioVelocityUpdateMode.Auto;
		/// <summary>How many times Play started this source, for the tests.</summary>
		internal int playCount;
		float vol = 1f;
		float pitchValue = 1f;
		bool playing;
		float played;	// seconds of the clip played so far
		float lastTime;

		public float volume {
			get { return vol; }
			set { vol = Mathf.Clamp01(value); }
		}

		/// <summary>Playback speed, -3 to 3.</summary>
		public float pitch {
			get { return pitchValue; }
			set {
				Advance();
				pitchValue = Mathf.Clamp(value, -3f, 3f);
			}
		}

		/// <summary>True from Play until the clip has played through (never ends when looping), or until Stop.</summary>
		public bool isPlaying {
			get {
				Advance();
				return playing;
			}
		}

		/// <summary>Starts the clip from the beginning.</summary>
		public void Play() {
			if (!enabled || !gameObject.activeInHierarchy) {
				Debug.LogWarning("Can not play a disabled audio source");
				return;
			}
			playCount++;
			playing = clip != null;
			played = 0f;
			lastTime = Time.time;
		}

		public void Stop() {
			playing = false;
			played = 0f;
		}

		// Brings the play position up to the present; playback holds while the listener is paused, and a disabled source stops.
		internal void Advance() {
			if (!playing) return;
			if (clip == null || !enabled || !gameObject.activeInHierarchy) {
				Stop();
				return;
			}
			if (!AudioListener.pause) played += (Time.time - lastTime) * Mathf.Abs(pitchValue);
			lastTime = Time.time;
			if (!loop && played >= clip.length) Stop();
		}
	}

	public sealed class AudioListener : Behaviour {
		static bool paused;

		/// <summary>Master volume, 0 to 1.</summary>
		public static float volume = 1f;

		static AudioListener() {
			Engine.Resetting += () => {
				paused = false;
				volume = 1f;
			};
		}

		/// <summary>Pauses every source: none moves on while it is true.</summary>
		public static bool pause {
			get { return paused; }
			set {
				if (paused == value) return;
				foreach (Object o in Engine.Found(typeof(AudioSource))) ((AudioSource)o).Advance();
				paused = value;
			}
		}
	}
}
