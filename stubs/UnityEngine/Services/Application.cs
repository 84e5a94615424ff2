// Stand-in for Unity (UnityEngine.Application, RuntimePlatform, SystemLanguage, NetworkReachability): the player's facts
// as this Linux machine gives them; Quit tells the scripts and saves PlayerPrefs but leaves the process running.

namespace UnityEngine
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Net.NetworkInformation;

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        const string companyName = "BrireRel";
        const string productName = "Jinx";

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static event Action<string> deepLinkActivated;

        internal static void ClearLaunchCallbacks() => deepLinkActivated = null;
        internal static bool HasLogListeners => logMessageReceived != null;
        internal static void CallLogCallback(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);

        // Set once Quit was called; the frame loop's host reads it to stop.
        internal static bool quitRequested { get; private set; }

        public static string identifier => "com.brirerel.jinx";
        public static bool isPlaying => true;
        public static int targetFrameRate { get; set; } = -1;
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        // The link the app was opened with: the JINX_LAUNCH_URL setting, "" without one.
        public static string absoluteURL => Environment.GetEnvironmentVariable("JINX_LAUNCH_URL") ?? "";

        // The game's shipped data folder, copied next to the assembly.
        public static string dataPath => Path.Combine(AppContext.BaseDirectory, "data");

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", companyName, productName);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string temporaryCachePath
        {
            get
            {
                string path = Path.Combine(Path.GetTempPath(), companyName, productName);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                if (culture.Equals(CultureInfo.InvariantCulture))
                    return SystemLanguage.English;
                if (culture.TwoLetterISOLanguageName == "zh")
                {
                    string name = culture.Name;
                    return name.Contains("Hant") || name.EndsWith("TW") || name.EndsWith("HK") || name.EndsWith("MO")
                        ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                }
                CultureInfo neutral = culture.IsNeutralCulture ? culture : culture.Parent;
                return Enum.TryParse(neutral.EnglishName.Split(' ')[0], out SystemLanguage language) ? language : SystemLanguage.Unknown;
            }
        }

        public static NetworkReachability internetReachability
        {
            get
            {
                try
                {
                    return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                }
                catch (NetworkInformationException)
                {
                    return NetworkReachability.NotReachable;
                }
            }
        }

        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);

        public static void Quit()
        {
            quitRequested = true;
            EngineLoop.SendToAll("OnApplicationQuit");
            PlayerPrefs.Save();
        }
    }
}
