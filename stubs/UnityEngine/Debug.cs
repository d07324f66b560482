// Stand-in for the engine's log: messages and warnings to standard output, errors to standard error.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object pMessage)
        {
            Console.Out.WriteLine(pMessage);
        }

        public static void LogWarning(object pMessage)
        {
            Console.Out.WriteLine(pMessage);
        }

        public static void LogError(object pMessage)
        {
            Console.Error.WriteLine(pMessage);
        }
    }
}
