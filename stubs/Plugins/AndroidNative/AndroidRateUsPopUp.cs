// Stand-in for the Android native plug-in's rate dialog: shown at once, answered by a test.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Test hook: Last is the dialog created last; its Answer gives the player's answer.</summary>
public class AndroidRateUsPopUp : MonoBehaviour
{
    public static readonly List<string> Calls = new List<string>();

    public event Action<AndroidDialogResult> ActionComplete;

    public static AndroidRateUsPopUp Last { get; private set; }

    public string Title { get; private set; }

    public string Rate { get; private set; }

    public string Remind { get; private set; }

    public string Decline { get; private set; }

    public static AndroidRateUsPopUp Create(string pTitle, string pMessage, string pUrl, string pRate, string pRemind, string pDecline)
    {
        var lPopUp = new GameObject("AndroidRateUsPopUp").AddComponent<AndroidRateUsPopUp>();
        lPopUp.Title = pTitle;
        lPopUp.Rate = pRate;
        lPopUp.Remind = pRemind;
        lPopUp.Decline = pDecline;
        Last = lPopUp;
        StandInLog.Print(Calls, "AndroidNative", "rate dialog \"" + pTitle + "\" \"" + pMessage + "\" [" + pRate + "|" + pRemind + "|" + pDecline + "] " + pUrl);
        return lPopUp;
    }

    public void Answer(AndroidDialogResult pResult)
    {
        ActionComplete?.Invoke(pResult);
    }
}
