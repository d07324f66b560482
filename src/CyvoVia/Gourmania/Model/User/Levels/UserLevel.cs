/*
 * A level in the player's progress; Build links it to its episode and sets IsFinished from the
 * saved list.
 */
using CyvoVia.Gourmania.Model.Static.Levels;
using CyvoVia.Gourmania.Model.User.Episodes;

namespace CyvoVia.Gourmania.Model.User.Levels
{
    public sealed class UserLevel
    {
        public int Id { get; set; }

        public Level Level { get; set; }

        public UserEpisode Episode { get; set; }

        public bool IsFinished { get; set; }
    }
}
