/*
 * Piece kinds on the field, numbered from 1; PlayFieldStatistics keys its counts by these values.
 */
namespace CyvoVia.Gourmania.Model.Static.Levels.Elements
{
    public enum LevelElementType
    {
        Red = 1,
        Orange = 2,
        Yellow = 3,
        Green = 4,
        Blue = 5,
        Purple = 6,
        Cat = 7,
        Wafer = 8,
    }
}
