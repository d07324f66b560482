// Stand-in for the AppLovin SDK: one preloaded interstitial and one rewarded slot; showing prints
// and keeps the content ready.
using System.Collections.Generic;

/// <summary>Test hook: NoContent set to true makes both slots report no content.</summary>
public static class AppLovin
{
    public static readonly List<string> Calls = new List<string>();
    public static bool NoContent;

    private static bool mInterstitial;
    private static bool mRewarded;

    public static void SetSdkKey(string pKey)
    {
        Print("sdk key " + pKey);
    }

    public static void InitializeSdk()
    {
        Print("initialize");
    }

    public static void PreloadInterstitial()
    {
        Print("preload interstitial");
        mInterstitial = true;
    }

    public static void LoadRewardedInterstitial()
    {
        Print("load rewarded interstitial");
        mRewarded = true;
    }

    public static bool HasPreloadedInterstitial()
    {
        return mInterstitial && !NoContent;
    }

    public static bool IsIncentInterstitialReady()
    {
        return mRewarded && !NoContent;
    }

    public static void ShowInterstitial()
    {
        if (HasPreloadedInterstitial())
        {
            Print("show interstitial");
        }
    }

    public static void ShowRewardedInterstitial()
    {
        if (IsIncentInterstitialReady())
        {
            Print("show rewarded interstitial");
        }
    }

    private static void Print(string pLine)
    {
        StandInLog.Print(Calls, "AppLovin", pLine);
    }
}
