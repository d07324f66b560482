using System.Collections.Generic;
using CyvoVia.Gourmania.Model.User.Levels;

namespace CyvoVia.Gourmania.Model.Play.Field
{
    public sealed class PlayFieldStatistics
    {
        public UserLevel Level { get; set; }

        public int Score { get; set; }

        public int Stars { get; set; }

        public int MovesLeft { get; set; }

        public int MovesRepair { get; set; }

        /// <summary>
        /// Pieces collected, by LevelElementType value.
        /// </summary>
        public IDictionary<int, int> Collected { get; set; } = new Dictionary<int, int>();

        /// <summary>
        /// Pieces still to collect, by LevelElementType value.
        /// </summary>
        public IDictionary<int, int> CollectedLeft { get; set; } = new Dictionary<int, int>();
    }
}
