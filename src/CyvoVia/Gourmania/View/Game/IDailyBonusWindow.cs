/*
 * A member-less window type that code can tell apart by type alone.
 */
namespace CyvoVia.Gourmania.View.Game
{
    public interface IDailyBonusWindow : IWindow
    {
    }
}
