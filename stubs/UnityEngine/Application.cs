// Stand-in for UnityEngine (Unity engine): Application (paths, version, platform, reachability, Quit, OpenURL, log events).
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static string persistentPath = "";
        internal static string dataFolder = "";
        internal static string versionValue = "1.0.0";
        internal static NetworkReachability reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        static LogCallback registeredCallback;

        internal static void Reset(string resourcesRoot, string persistentDataPath)
        {
            persistentPath = persistentDataPath;
            dataFolder = string.IsNullOrEmpty(resourcesRoot) ? "" : System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(resourcesRoot).TrimEnd('/', '\\'));
            logMessageReceived = null;
            registeredCallback = null;
            targetFrameRate = -1;
        }

        public static string persistentDataPath { get { return persistentPath; } }
        public static string version { get { return versionValue; } }
        public static NetworkReachability internetReachability { get { return reachability; } }
        /// <summary>
        /// Always English here; Unity reports the language of the device.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// Quit only sets Runtime.QuitRequested here, where Unity closes the player.
        /// </summary>
        public static void Quit() { Runtime.QuitRequested = true; }

        /// <summary>
        /// The URL is only recorded here, not opened as Unity does.
        /// </summary>
        public static void OpenURL(string url) { Runtime.OpenedUrls.Add(url); }

        [Obsolete("Use Application.logMessageReceived")]
        public static void RegisterLogCallback(LogCallback handler) { registeredCallback = handler; }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            registeredCallback?.Invoke(condition, stackTrace, type);
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }
}
