/*
 * Loads resource bytes by path; MobileModel passes no progress callback and treats null as
 * missing.
 */
using System;

namespace CyvoVia.Gourmania.Model.Storage
{
    public interface IDataStorage
    {
        byte[] Load(string pPath, Action<float> pProgress);
    }
}
