// Stand-in for Unity's Random: static, seedable random numbers (float ranges inclusive, int ranges max-exclusive).
namespace UnityEngine {
	public sealed class Random {
		const int DefaultSeed = 0;
		static int s_Seed = DefaultSeed;
		static System.Random s_Rng = new System.Random(DefaultSeed);

		// Setting the seed restarts the sequence.
		public static int seed {
			get { return s_Seed; }
			set { s_Seed = value; s_Rng = new System.Random(value); }
		}

		// Reseeds with the fixed default seed (called by the host between tests).
		internal static void Reset() { seed = DefaultSeed; }

		// 0..1, both ends included.
		public static float value { get { return s_Rng.Next(0, 16777217) / 16777216f; } }

		// min..max, both ends included.
		public static float Range(float min, float max) { return min + value * (max - min); }

		// min..max-1; min when max <= min.
		public static int Range(int min, int max) {
			if (max <= min) return min;
			return s_Rng.Next(min, max);
		}
	}
}
