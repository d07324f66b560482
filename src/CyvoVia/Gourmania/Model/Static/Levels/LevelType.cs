/*
 * Level kinds; MobileModel parses the catalogue's type text against these exact names.
 */
namespace CyvoVia.Gourmania.Model.Static.Levels
{
    public enum LevelType
    {
        STANDART,
        BOSS,
        COLLECTION,
    }
}
