namespace CyvoVia.Core
{
    /// <summary>
    /// Passes messages on to LogProvider; nothing is written while it is null.
    /// </summary>
    public static class Log
    {
        public static ILogProvider LogProvider { get; set; }

        public static void Debug(string pTag, string pMessage)
        {
            LogProvider?.Debug(pTag, pMessage);
        }

        public static void Info(string pTag, string pMessage)
        {
            LogProvider?.Info(pTag, pMessage);
        }

        public static void Warning(string pTag, string pMessage)
        {
            LogProvider?.Warning(pTag, pMessage);
        }
    }
}
