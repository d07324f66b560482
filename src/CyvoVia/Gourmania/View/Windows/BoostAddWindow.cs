/*
 * A Unity component window whose Item is settable here but read-only through IBoostAddWindow.
 */
using CyvoVia.Gourmania.Model.Static.Items;
using CyvoVia.Gourmania.View.Game;
using UnityEngine;

namespace CyvoVia.Gourmania.View.Windows
{
    public sealed class BoostAddWindow : MonoBehaviour, IBoostAddWindow
    {
        public Item Item { get; set; }
    }
}
