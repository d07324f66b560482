/*
 * Every catalogue item by id, filled by Build, not just the items the player has.
 */
using System.Collections.Generic;

namespace CyvoVia.Gourmania.Model.User.Items
{
    public sealed class UserItems
    {
        /// <summary>
        /// By item id.
        /// </summary>
        public IDictionary<int, UserItem> All { get; set; } = new Dictionary<int, UserItem>();
    }
}
