// Stand-in for the Unity engine: Screen, the player window. Nothing is drawn; the size that
// SetResolution asks for is kept and read back, as are the orientation settings. The host may set
// desktopResolution, the monitor's size that a windowed player reports as currentResolution.
namespace UnityEngine
{
	public static class Screen
	{
		static int s_Width = 1280;
		static int s_Height = 720;
		static bool s_FullScreen;

		public static int width { get { return s_Width; } }

		public static int height { get { return s_Height; } }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			if (width <= 0 || height <= 0) return;
			s_Width = width;
			s_Height = height;
			s_FullScreen = fullscreen;
		}

		// A window has no notch or rounded corners: the safe area is the whole screen.
		public static Rect safeArea { get { return new Rect(0f, 0f, s_Width, s_Height); } }

		// The monitor's resolution; the host may set it.
		public static Resolution desktopResolution { get; set; } = new Resolution { width = 1920, height = 1080 };

		// Full screen: the resolution in use; windowed: the desktop's, as in the engine.
		public static Resolution currentResolution
		{
			get { return s_FullScreen ? new Resolution { width = s_Width, height = s_Height } : desktopResolution; }
		}

		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;

		public static bool autorotateToLandscapeLeft { get; set; } = true;

		public static bool autorotateToLandscapeRight { get; set; } = true;

		public static bool autorotateToPortrait { get; set; } = true;

		public static bool autorotateToPortraitUpsideDown { get; set; } = true;

		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public struct Resolution
	{
		public int width { get; set; }

		public int height { get; set; }
	}

	public enum ScreenOrientation
	{
		LandscapeLeft = 3,
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
