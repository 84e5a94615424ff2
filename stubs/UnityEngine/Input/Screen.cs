// Stand-in for Unity (UnityEngine.Screen, SleepTimeout, GUIUtility): a phone-like portrait screen (1080x1920, 440 dpi)
// that a test may resize through the internal setters; the copy buffer is kept in memory.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
        public static float dpi { get; internal set; } = 440f;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }
}
