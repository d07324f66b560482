// Stand-in for the AppLovin SDK: one preloaded interstitial and one rewarded slot; showing prints
// and keeps the content ready; a rewarded view sends its outcome to the listener object by name.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Test hooks: NoContent set to true makes both slots report no content; Skipped set to true makes
/// the player close every rewarded view before its end.
/// </summary>
public static class AppLovin
{
    public static readonly List<string> Calls = new List<string>();
    public static bool NoContent;
    public static bool Skipped;

    private static bool mInterstitial;
    private static bool mRewarded;
    private static string mListener;

    public static void SetUnityAdListener(string pObjectName)
    {
        Print("listener " + pObjectName);
        mListener = pObjectName;
    }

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
            Player.SendMessage(mListener, "onAppLovinEventReceived", Skipped ? "USERCLOSEDEARLY" : "REWARDAPPROVEDINFO|1|gift");
        }
    }

    private static void Print(string pLine)
    {
        StandInLog.Print(Calls, "AppLovin", pLine);
    }
}
