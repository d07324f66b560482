// Stand-in for the Flurry analytics agent: prints and keeps each call.
using System.Collections.Generic;

public static class FlurryAgent
{
    public static readonly List<string> Calls = new List<string>();

    public static void SetVersionName(string pVersion)
    {
        Print("version " + pVersion);
    }

    public static void OnStartSession(string pApiKey)
    {
        // The API key is ignored here; the real agent uses it to start a session.
        Print("start session");
    }

    public static void OnEndSession()
    {
        Print("end session");
    }

    public static void LogEvent(string pId)
    {
        Print(pId);
    }

    public static void LogEvent(string pId, Dictionary<string, string> pParameters)
    {
        Print(pId + StandInLog.Format(pParameters));
    }

    private static void Print(string pLine)
    {
        StandInLog.Print(Calls, "Flurry", pLine);
    }
}
