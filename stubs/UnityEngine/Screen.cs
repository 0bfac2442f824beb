// Stand-in for Unity's Screen, RenderSettings and SleepTimeout: the phone's screen size and the scene's fog, as plain state.
namespace UnityEngine {
	public static class Screen {
		public static int width = 1024;
		public static int height = 768;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		public static bool autorotateToLandscapeLeft = true;
		public static bool autorotateToLandscapeRight = true;
	}

	public static class RenderSettings {
		public static bool fog;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
