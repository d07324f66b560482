/*
 * Network access; MobileModel holds one, but its methods don't call it.
 */
using System.Collections.Generic;

namespace CyvoVia.Gourmania.Model.Storage
{
    public interface INetworkStorage
    {
        bool IsInternetReachable { get; }

        byte[] Request(string pUri, byte[] pData);

        void Request(string pUri, Dictionary<string, string> pData);
    }
}
