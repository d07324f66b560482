/*
 * The player's state for one catalogue episode, built by MobileModel.Build, with Levels kept in
 * catalogue order.
 */
using System.Collections.Generic;
using System.Linq;
using CyvoVia.Gourmania.Model.Static;
using CyvoVia.Gourmania.Model.User.Levels;

namespace CyvoVia.Gourmania.Model.User.Episodes
{
    public sealed class UserEpisode
    {
        public int Id { get; set; }

        public Episode Episode { get; set; }

        public IList<UserLevel> Levels { get; set; } = new List<UserLevel>();

        public int FinishedCount
        {
            // Counted on each read, so it reflects IsFinished changes at once.
            get { return Levels.Count(i => i.IsFinished); }
        }

        /// <summary>
        /// Saved per episode under friends_help, and 0 when the file has no entry.
        /// </summary>
        public int FriendsHelpCount { get; set; }
    }
}
