/*
 * A window type whose only added member is a read-only Item.
 */
using CyvoVia.Gourmania.Model.Static.Items;

namespace CyvoVia.Gourmania.View.Game
{
    public interface IBoostAddWindow : IWindow
    {
        Item Item { get; }
    }
}
