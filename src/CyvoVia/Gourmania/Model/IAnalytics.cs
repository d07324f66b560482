/*
 * Receives the game's analytics events: loading, levels, episodes, item buys and uses, daily
 * bonuses, gifts, requests, payments and windows. Game hands it to the view as View.Analytics
 * before loading starts.
 */
using System.Collections.Generic;
using CyvoVia.Gourmania.Model.Play.Field;
using CyvoVia.Gourmania.Model.Static.Bank;
using CyvoVia.Gourmania.Model.Static.Drops;
using CyvoVia.Gourmania.Model.Static.Items;
using CyvoVia.Gourmania.Model.User;
using CyvoVia.Gourmania.Model.User.Episodes;
using CyvoVia.Gourmania.Model.User.Items;
using CyvoVia.Gourmania.Model.User.Levels;
using CyvoVia.Gourmania.Model.User.Requests;
using CyvoVia.Gourmania.View;

namespace CyvoVia.Gourmania.Model
{
    public interface IAnalytics
    {
        /// <summary>
        /// Assigned on Game.Start's worker thread, right after Model.Load finishes.
        /// </summary>
        UserData UserData { get; set; }

        /// <summary>
        /// Called once per Game.Start, off the main thread, after Achievements.Initialize and
        /// before Billing.Initialize.
        /// </summary>
        void OnGameLoaded();

        void OnLevelStart(UserLevel pLevel, int pBossHelp);

        void OnLevelStop(UserLevel pLevel, PlayFieldStatistics pStatistics, bool pWin);

        void OnLevelProgress(UserLevel pLevel);

        void OnEpisodeOpen(UserEpisode pEpisode, bool pBuy);

        void OnItemBuy(UserItem pItem, ItemPrice pPrice, int pCount);

        void OnItemUse(UserItem pItem, int pCount);

        void OnTakeDailyBonus(int pDay, Drop pDrop);

        void OnMovesRepair(UserLevel pLevel, Item pItem, ItemPrice pPrice);

        void OnBoostUse(UserLevel pLevel, UserItem pItem);

        void OnGiftAdvertising(GiftAdvertisingType pType, object pData);

        void OnRequest(UserRequest pRequest, IList<string> pFriends);

        /// <summary>
        /// Gets the bank offer, whose Product holds the store's product id.
        /// </summary>
        void OnPay(BankProduct pProduct);

        void OnWindowOpen(IWindow pWindow);

        void OnWindowClose(IWindow pWindow);
    }
}
