/*
 * Another member-less window type, told apart from others only by type.
 */
namespace CyvoVia.Gourmania.View.Game
{
    public interface ILivesAddWindow : IWindow
    {
    }
}
