// Stand-in for the engine's application, screen, audio and time settings.
using System;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// The last four settings default to the environment variables ENGINE_DATA_PATH,
    /// ENGINE_LANGUAGE, ENGINE_REACHABILITY and ENGINE_VERSION, read at first use.
    /// </summary>
    public static class Application
    {
        private static string mPersistentDataPath;
        private static SystemLanguage? mSystemLanguage;
        private static NetworkReachability? mInternetReachability;
        private static string mVersion;

        public static bool runInBackground { get; set; }

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// The folder is created when missing.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string lPath = mPersistentDataPath ??= Setting("ENGINE_DATA_PATH", Path.Combine(AppContext.BaseDirectory, "PersistentData"));
                Directory.CreateDirectory(lPath);
                return lPath;
            }
            // Settable here, unlike Unity's read-only persistentDataPath; setting null falls back
            // to the environment variable or default.
            set { mPersistentDataPath = value; }
        }

        /// <summary>
        /// Unlike Unity, systemLanguage, internetReachability and version can be set here.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get { return mSystemLanguage ??= Setting("ENGINE_LANGUAGE", SystemLanguage.English); }
            set { mSystemLanguage = value; }
        }

        public static NetworkReachability internetReachability
        {
            get { return mInternetReachability ??= Setting("ENGINE_REACHABILITY", NetworkReachability.ReachableViaLocalAreaNetwork); }
            set { mInternetReachability = value; }
        }

        public static string version
        {
            get { return mVersion ??= Setting("ENGINE_VERSION", "1.0"); }
            set { mVersion = value; }
        }

        private static string Setting(string pName, string pDefault)
        {
            string lValue = Environment.GetEnvironmentVariable(pName);
            return string.IsNullOrEmpty(lValue) ? pDefault : lValue;
        }

        private static T Setting<T>(string pName, T pDefault) where T : struct, Enum
        {
            return Enum.TryParse(Environment.GetEnvironmentVariable(pName), true, out T lValue) && Enum.IsDefined(lValue) ? lValue : pDefault;
        }
    }

    public enum SystemLanguage
    {
        /// <summary>
        /// Far fewer values than Unity's SystemLanguage, in another order.
        /// </summary>
        English, Russian, German, French, Spanish, Italian, Portuguese, Japanese, Korean, Chinese, Turkish, Polish, Dutch, Unknown
    }

    public enum NetworkReachability
    {
        NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
    }

    public static class Time
    {
        private static readonly Stopwatch mClock = Stopwatch.StartNew();

        /// <summary>
        /// Real seconds since the engine started; not scaled.
        /// </summary>
        public static float realtimeSinceStartup
        {
            get { return (float)mClock.Elapsed.TotalSeconds; }
        }

        public static float timeScale { get; set; } = 1;
    }
}
