/*
 * Store purchases and prices by product id; Game calls Initialize last in Start, on a worker
 * thread.
 */
using System.Collections.Generic;

namespace CyvoVia.Gourmania.Model
{
    public interface IBilling
    {
        bool IsLoaded { get; }

        IList<string> Products { get; }

        void Initialize();

        bool Purchase(string pProduct);

        string GetPrice(string pProduct);
    }
}
