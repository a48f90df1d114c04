// Stand-in for the Unity engine (UnityEngine): Screen (the host's resolution) and SleepTimeout.
namespace UnityEngine
{
    /// <summary>
    /// Nothing is drawn: the screen is the resolution the host sets with SetResolution
    /// (1280x720 until then), kept for the code that lays out by it.
    /// </summary>
    public static class Screen
    {
        private static int screenWidth = 1280;
        private static int screenHeight = 720;

        public static int width { get { return screenWidth; } }

        public static int height { get { return screenHeight; } }

        public static bool fullScreen { get; set; }

        /// <summary>SleepTimeout.NeverSleep, SleepTimeout.SystemSetting or seconds; kept, as a desktop never dims.</summary>
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            if (width > 0 && height > 0)
            {
                screenWidth = width;
                screenHeight = height;
            }
            fullScreen = fullscreen;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}
