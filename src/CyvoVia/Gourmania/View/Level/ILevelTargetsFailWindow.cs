/*
 * A window type that adds read-only play-field statistics to IWindow.
 */
using CyvoVia.Gourmania.Model.Play.Field;

namespace CyvoVia.Gourmania.View.Level
{
    public interface ILevelTargetsFailWindow : IWindow
    {
        PlayFieldStatistics Statistics { get; }
    }
}
