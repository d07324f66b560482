/*
 * A price amount; analytics receives it with item buys and move repairs.
 */
namespace CyvoVia.Gourmania.Model.Static.Items
{
    public sealed class ItemPrice
    {
        public int Count { get; set; }
    }
}
