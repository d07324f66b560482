// Stand-in for the install and order tracking SDK: prints and keeps each call.
using System.Collections.Generic;

public static class RenatusTracking
{
    public static readonly List<string> Calls = new List<string>();

    public static void SendInstall()
    {
        StandInLog.Print(Calls, "RenatusTracking", "install");
    }

    public static void SendEvent(string pName, Dictionary<string, string> pParameters)
    {
        StandInLog.Print(Calls, "RenatusTracking", pName + StandInLog.Format(pParameters));
    }
}
