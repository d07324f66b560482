/*
 * What a bank product grants; Coins is its only value.
 */
namespace CyvoVia.Gourmania.Model.Static.Bank
{
    public enum BankProductType
    {
        Coins,
    }
}
