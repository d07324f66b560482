// Stand-in for the MediaBrix plug-in: loading makes a view ready; showing prints, calls the reward
// and keeps the view ready.
using System;
using System.Collections.Generic;

/// <summary>Test hook: NoContent set to true makes every view report not loaded.</summary>
public static class MediabrixPlugin
{
    public static readonly List<string> Calls = new List<string>();
    public static bool NoContent;

    private static readonly HashSet<string> mLoaded = new HashSet<string>();

    public static bool serviceAvailable { get; private set; }

    public static void Initialize(string pServerUrl, string pAppId)
    {
        Print("initialize " + pAppId);
        serviceAvailable = true;
    }

    public static void Load(string pId, Dictionary<string, string> pVariables)
    {
        Print("load " + pId + StandInLog.Format(pVariables));
        mLoaded.Add(pId);
    }

    public static bool IsLoaded(string pId)
    {
        return !NoContent && mLoaded.Contains(pId);
    }

    public static void Show(string pId, Action pReward)
    {
        if (IsLoaded(pId))
        {
            Print("show " + pId);
            pReward?.Invoke();
        }
    }

    private static void Print(string pLine)
    {
        StandInLog.Print(Calls, "MediaBrix", pLine);
    }
}
