/*
 * A catalogue item known only by its id, passed to achievements and analytics.
 */
namespace CyvoVia.Gourmania.Model.Static.Items
{
    public sealed class Item
    {
        public int Id { get; set; }
    }
}
