/*
 * Every catalogue episode keyed by id; Build fills it, and Save writes each episode's friends'
 * help.
 */
using System.Collections.Generic;

namespace CyvoVia.Gourmania.Model.User.Episodes
{
    public sealed class UserEpisodes
    {
        /// <summary>
        /// By episode id.
        /// </summary>
        public IDictionary<int, UserEpisode> All { get; set; } = new Dictionary<int, UserEpisode>();
    }
}
