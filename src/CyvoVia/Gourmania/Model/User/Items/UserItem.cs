/*
 * A catalogue item with the player's availability; Save writes ids whose IsAvalible is true.
 */
namespace CyvoVia.Gourmania.Model.User.Items
{
    public sealed class UserItem
    {
        public int Id { get; set; }

        public bool IsAvalible { get; set; }
    }
}
