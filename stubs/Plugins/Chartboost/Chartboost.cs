// Stand-in for the Chartboost SDK: caching makes a location's content ready; showing prints it and
// keeps it ready, as auto-caching does; a rewarded video that the player watches to its end reports
// its completion.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    /// <summary>
    /// Test hooks: NoContent set to true makes every location report no content; Skipped set to
    /// true makes the player close every rewarded video before its end.
    /// </summary>
    public static class Chartboost
    {
        public static readonly List<string> Calls = new List<string>();
        public static bool NoContent;
        public static bool Skipped;

        public static event Action<CBLocation, int> didCompleteRewardedVideo;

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
            if (Show("rewarded video " + pLocation) && !Skipped)
            {
                didCompleteRewardedVideo?.Invoke(pLocation, 1);
            }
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

        /// <summary>True when the content was shown.</summary>
        private static bool Show(string pContent)
        {
            if (Has(pContent))
            {
                StandInLog.Print(Calls, "Chartboost", "show " + pContent);
                return true;
            }
            return false;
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
