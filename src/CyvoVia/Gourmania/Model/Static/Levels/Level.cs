/*
 * Catalogue level data holding only its type, parsed from the catalogue's text.
 */
namespace CyvoVia.Gourmania.Model.Static.Levels
{
    public sealed class Level
    {
        public LevelType Type { get; set; }
    }
}
