// Stand-in for the Android native plug-in's games-service connection: connects at once.
using System;
using System.Collections.Generic;

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    public static Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
    public static readonly List<string> Calls = new List<string>();

    public bool IsConnected { get; private set; }

    public void Connect()
    {
        StandInLog.Print(Calls, "GooglePlay", "connect");
        IsConnected = true;
        // Always succeeds at once; the real sign-in can fail or be cancelled.
        ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult(true));
    }
}

public class GooglePlayConnectionResult
{
    public GooglePlayConnectionResult(bool pSuccess)
    {
        IsSuccess = pSuccess;
    }

    public bool IsSuccess { get; }
}
