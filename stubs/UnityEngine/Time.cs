// Stand-in for Unity's Time: game time advanced by the engine's frame loop.
namespace UnityEngine {
	public static class Time {
		static float frameDelta;
		static float levelStart;
		internal static bool inFixedStep;

		public static float time { get; private set; }

		public static float fixedDeltaTime = 0.02f;

		public static float deltaTime {
			get { return inFixedStep ? fixedDeltaTime : frameDelta; }
		}

		public static float timeSinceLevelLoad {
			get { return time - levelStart; }
		}

		public static int frameCount {
			get { return Engine.frameCount; }
		}

		internal static void BeginFrame(float dt) {
			frameDelta = dt;
			time += dt;
		}

		internal static void LevelLoaded() {
			levelStart = time;
		}

		internal static void Reset() {
			time = 0f;
			frameDelta = 0f;
			levelStart = 0f;
			inFixedStep = false;
			fixedDeltaTime = 0.02f;
		}
	}
}
