/*
 * Sends Log's messages to the engine console once set as Log.LogProvider. Debug and Info both go
 * to Debug.Log, so the engine does not tell them apart; Warning goes to Debug.LogWarning.
 */
using CyvoVia.Core;

namespace CyvoVia.Gourmania.Utils
{
    /// <summary>
    /// Writes "[Tag] message" to the engine's log.
    /// </summary>
    public sealed class UnityLogProvider : ILogProvider
    {
        public void Debug(string pTag, string pMessage)
        {
            UnityEngine.Debug.Log(Format(pTag, pMessage));
        }

        public void Info(string pTag, string pMessage)
        {
            UnityEngine.Debug.Log(Format(pTag, pMessage));
        }

        public void Warning(string pTag, string pMessage)
        {
            UnityEngine.Debug.LogWarning(Format(pTag, pMessage));
        }

        /// <summary>
        /// Example: tag "Model" with message "Loaded" gives "[Model] Loaded".
        /// </summary>
        private static string Format(string pTag, string pMessage)
        {
            return "[" + pTag + "] " + pMessage;
        }
    }
}
