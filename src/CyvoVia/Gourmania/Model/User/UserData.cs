using CyvoVia.Gourmania.Model.User.Episodes;
using CyvoVia.Gourmania.Model.User.Items;
using CyvoVia.Gourmania.Model.User.Levels;

namespace CyvoVia.Gourmania.Model.User
{
    /// <summary>
    /// The player's state: the catalogue's episodes, levels and items with the player's progress.
    /// </summary>
    public sealed class UserData
    {
        public UserEpisodes Episodes { get; set; } = new UserEpisodes();

        public UserLevels Levels { get; set; } = new UserLevels();

        public UserItems Items { get; set; } = new UserItems();

        public UserResources Resources { get; set; } = new UserResources();
    }
}
