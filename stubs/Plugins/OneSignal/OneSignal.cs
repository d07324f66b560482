// Stand-in for the OneSignal push SDK: keeps the handler so a test can deliver a push to it.
using System.Collections.Generic;

public static class OneSignal
{
    public delegate void NotificationReceived(string pMessage, Dictionary<string, object> pAdditionalData, bool pIsActive);

    public static readonly List<string> Calls = new List<string>();

    private static NotificationReceived mHandler;

    public static void Init(string pAppId, string pGoogleProjectNumber, NotificationReceived pHandler)
    {
        Print("init " + pAppId + " " + pGoogleProjectNumber);
        mHandler = pHandler;
    }

    public static void EnableNotificationsWhenActive(bool pEnable)
    {
        Print("notifications when active " + pEnable);
    }

    public static void SendTag(string pKey, string pValue)
    {
        Print("tag " + pKey + "=" + pValue);
    }

    /// <summary>Test hook: delivers a push to the handler given to Init, if any.</summary>
    public static void Deliver(string pMessage, Dictionary<string, object> pData, bool pIsActive = true)
    {
        mHandler?.Invoke(pMessage, pData, pIsActive);
    }

    private static void Print(string pLine)
    {
        StandInLog.Print(Calls, "OneSignal", pLine);
    }
}
