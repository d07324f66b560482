// Stand-in for the Unity Ads SDK: initializing makes a video ready; showing prints and keeps it ready.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    /// <summary>Test hook: NoContent set to true makes IsReady false.</summary>
    public static class Advertisement
    {
        public static readonly List<string> Calls = new List<string>();
        public static bool NoContent;

        public static bool isSupported => true;

        public static bool isInitialized { get; private set; }

        public static void Initialize(string pGameId)
        {
            StandInLog.Print(Calls, "UnityAds", "initialize " + pGameId);
            isInitialized = true;
        }

        public static bool IsReady()
        {
            return isInitialized && !NoContent;
        }

        public static void Show()
        {
            if (IsReady())
            {
                StandInLog.Print(Calls, "UnityAds", "show");
            }
        }
    }
}
