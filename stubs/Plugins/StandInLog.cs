// Shared by the SDK stand-ins in this folder: prints each call that reaches a service and keeps it.
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Each stand-in keeps its printed lines, without the "Service: " prefix, in its public static
/// Calls list, which tests read and clear.
/// </summary>
internal static class StandInLog
{
    internal static void Print(List<string> pCalls, string pService, string pLine)
    {
        lock (pCalls)
        {
            pCalls.Add(pLine);
        }
        Console.WriteLine(pService + ": " + pLine);
    }

    /// <summary>" {key=value, …}" in the given order; empty for null.</summary>
    internal static string Format<T>(IEnumerable<KeyValuePair<string, T>> pParameters)
    {
        return pParameters == null ? string.Empty : " {" + string.Join(", ", pParameters.Select(i => i.Key + "=" + i.Value)) + "}";
    }
}
