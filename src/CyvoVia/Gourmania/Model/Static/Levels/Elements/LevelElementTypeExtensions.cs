namespace CyvoVia.Gourmania.Model.Static.Levels.Elements
{
    public static class LevelElementTypeExtensions
    {
        /// <summary>
        /// True for the common pieces, Red to Purple.
        /// </summary>
        public static bool IsCommon(this LevelElementType pType)
        {
            return pType >= LevelElementType.Red && pType <= LevelElementType.Purple;
        }
    }
}
