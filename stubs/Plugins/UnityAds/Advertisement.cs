// Stand-in for the Unity Ads SDK: initializing makes a video ready; showing prints, keeps it ready
// and reports whether the player watched it to its end.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    /// <summary>
    /// Test hooks: NoContent set to true makes IsReady false; Skipped set to true makes the player
    /// skip every video.
    /// </summary>
    public static class Advertisement
    {
        public static readonly List<string> Calls = new List<string>();
        public static bool NoContent;
        public static bool Skipped;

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

        public static void Show(string pZoneId, ShowOptions pOptions)
        {
            if (IsReady())
            {
                StandInLog.Print(Calls, "UnityAds", "show");
                pOptions?.resultCallback?.Invoke(Skipped ? ShowResult.Skipped : ShowResult.Finished);
            }
        }
    }

    public sealed class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public enum ShowResult
    {
        Skipped,
        Finished,
    }
}
