/*
 * Destination for Log's tagged messages; UnityLogProvider writes them to the engine log.
 */
namespace CyvoVia.Core
{
    public interface ILogProvider
    {
        void Debug(string pTag, string pMessage);

        void Info(string pTag, string pMessage);

        void Warning(string pTag, string pMessage);
    }
}
