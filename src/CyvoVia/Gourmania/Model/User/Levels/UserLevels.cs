using System.Collections.Generic;
using System.Linq;

namespace CyvoVia.Gourmania.Model.User.Levels
{
    public sealed class UserLevels
    {
        /// <summary>
        /// By level id.
        /// </summary>
        public IDictionary<int, UserLevel> All { get; set; } = new Dictionary<int, UserLevel>();

        /// <summary>
        /// The first unfinished level by id, else the last level; null when there are none.
        /// </summary>
        public UserLevel Current
        {
            get
            {
                IList<UserLevel> lLevels = All.Values.OrderBy(i => i.Id).ToList();
                return lLevels.FirstOrDefault(i => !i.IsFinished) ?? lLevels.LastOrDefault();
            }
        }
    }
}
