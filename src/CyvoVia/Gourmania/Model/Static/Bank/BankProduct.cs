/*
 * A bank offer of Count units of Type, sold under the store's Product id; analytics' OnPay
 * receives it.
 */
namespace CyvoVia.Gourmania.Model.Static.Bank
{
    public sealed class BankProduct
    {
        public int Id { get; set; }

        public BankProductType Type { get; set; }

        public int Count { get; set; }

        /// <summary>
        /// The store's product id.
        /// </summary>
        public string Product { get; set; }
    }
}
