// Stand-in for the Chartboost SDK: caching makes a location's content ready; showing prints it and
// keeps it ready, as auto-caching does.
using System.Collections.Generic;

namespace ChartboostSDK
{
    /// <summary>Test hook: NoContent set to true makes every location report no content.</summary>
    public static class Chartboost
    {
        public static readonly List<string> Calls = new List<string>();
        public static bool NoContent;

        private static readonly HashSet<string> mCached = new HashSet<string>();

        public static void cacheInterstitial(CBLocation pLocation)
        {
            Cache("interstitial " + pLocation);
        }

        public static bool hasInterstitial(CBLocation pLocation)
        {
            return Has("interstitial " + pLocation);
        }

        public static void showInterstitial(CBLocation pLocation)
        {
            Show("interstitial " + pLocation);
        }

        public static void cacheRewardedVideo(CBLocation pLocation)
        {
            Cache("rewarded video " + pLocation);
        }

        public static bool hasRewardedVideo(CBLocation pLocation)
        {
            return Has("rewarded video " + pLocation);
        }

        public static void showRewardedVideo(CBLocation pLocation)
        {
            Show("rewarded video " + pLocation);
        }

        /// <summary>Loads and shows at once: no caching needed.</summary>
        public static void showMoreApps(CBLocation pLocation)
        {
            if (!NoContent)
            {
                StandInLog.Print(Calls, "Chartboost", "show more apps " + pLocation);
            }
        }

        private static void Cache(string pContent)
        {
            StandInLog.Print(Calls, "Chartboost", "cache " + pContent);
            mCached.Add(pContent);
        }

        private static bool Has(string pContent)
        {
            return !NoContent && mCached.Contains(pContent);
        }

        private static void Show(string pContent)
        {
            if (Has(pContent))
            {
                StandInLog.Print(Calls, "Chartboost", "show " + pContent);
            }
        }
    }

    public sealed class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");

        private readonly string mName;

        private CBLocation(string pName)
        {
            mName = pName;
        }

        public static CBLocation locationFromName(string pName)
        {
            return new CBLocation(pName);
        }

        public override string ToString()
        {
            return mName;
        }
    }
}
