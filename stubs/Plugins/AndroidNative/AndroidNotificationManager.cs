// Stand-in for the Android native plug-in's local notifications: keeps the scheduled ones.
using System.Collections.Generic;

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
    public static readonly List<string> Calls = new List<string>();

    private int mLastId;

    /// <summary>The notifications scheduled and not cancelled.</summary>
    public List<(int Id, string Title, string Message, int Seconds)> Scheduled { get; } = new List<(int, string, string, int)>();

    /// <summary>
    /// Only records it here; the plug-in hands it to Android to show later.
    /// </summary>
    public int ScheduleLocalNotification(string pTitle, string pMessage, int pSeconds)
    {
        int lId = ++mLastId;
        Scheduled.Add((lId, pTitle, pMessage, pSeconds));
        StandInLog.Print(Calls, "AndroidNative", "schedule " + lId + " \"" + pTitle + "\" \"" + pMessage + "\" in " + pSeconds + " s");
        return lId;
    }

    public void CancelAllLocalNotifications()
    {
        Scheduled.Clear();
        StandInLog.Print(Calls, "AndroidNative", "cancel all notifications");
    }
}
