/*
 * An empty type through which ViewController's Open and Close accept any window.
 */
namespace CyvoVia.Gourmania.View
{
    public interface IWindow
    {
    }
}
