/*
 * Rewarded gift advertising by GiftAdvertisingType, plus a more-games screen, each with an IsNeed
 * check first.
 */
using System;

namespace CyvoVia.Gourmania.Model
{
    public interface IAdvertising
    {
        bool IsNeedMoreGames();

        void ShowMoreGames();

        bool IsNeedGiftAdvertising(GiftAdvertisingType pType);

        void ShowGiftAdvertising(GiftAdvertisingType pType, Action pReward);
    }
}
