/*
 * Kinds of rewarded advertising, passed to IAdvertising and to analytics' OnGiftAdvertising.
 */
namespace CyvoVia.Gourmania.Model
{
    public enum GiftAdvertisingType
    {
        Bank,
        Moves,
        Lives,
        Episode,
        Boost,
    }
}
