/*
 * A Unity component window holding a settable Referrer string, nothing more.
 */
using CyvoVia.Gourmania.View.Game;
using UnityEngine;

namespace CyvoVia.Gourmania.View.Windows
{
    public sealed class BankWindow : MonoBehaviour, IBankWindow
    {
        public string Referrer { get; set; }
    }
}
