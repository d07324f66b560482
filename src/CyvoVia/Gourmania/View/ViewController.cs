using CyvoVia.Gourmania.Model;
using UnityEngine;

namespace CyvoVia.Gourmania.View
{
    /// <summary>
    /// Opens and closes the game's windows; the analytics hears of each.
    /// </summary>
    public sealed class ViewController : MonoBehaviour
    {
        public IAnalytics Analytics { get; set; }

        public void Open(IWindow pWindow)
        {
            Analytics.OnWindowOpen(pWindow);
        }

        public void Close(IWindow pWindow)
        {
            Analytics.OnWindowClose(pWindow);
        }
    }
}
