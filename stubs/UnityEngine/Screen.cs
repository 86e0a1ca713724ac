// Stand-in of Unity's Screen (UnityEngine): an 800x480 landscape screen whose settings are kept as set.
namespace UnityEngine
{
	public static class Screen
	{
		/// <summary>
		/// This stub fixes width and height at 800 by 480, while Unity reports the real screen or
		/// window size.
		/// </summary>
		public static int width { get; private set; } = 800;
		public static int height { get; private set; } = 480;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public enum ScreenOrientation { LandscapeLeft = 3, Landscape = 3, LandscapeRight = 4 }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
