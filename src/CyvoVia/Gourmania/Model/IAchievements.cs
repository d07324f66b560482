/*
 * Achievements service: sign-in state, progress updates, and responses to level, episode, currency
 * and boost events. Game assigns UserData from the loaded model, then calls Initialize on its
 * worker thread, before analytics' OnGameLoaded.
 */
using System;
using CyvoVia.Gourmania.Model.Play.Field;
using CyvoVia.Gourmania.Model.Static.Items;
using CyvoVia.Gourmania.Model.User;
using CyvoVia.Gourmania.Model.User.Episodes;
using CyvoVia.Gourmania.Model.User.Items;
using CyvoVia.Gourmania.Model.User.Levels;

namespace CyvoVia.Gourmania.Model
{
    public interface IAchievements
    {
        event Action Auth;

        /// <summary>
        /// Set by Game.Start once Model.Load returns, before Initialize.
        /// </summary>
        UserData UserData { get; set; }

        bool IsAuth { get; }

        void Initialize();

        void UpdateProgress();

        void Show();

        void Reset();

        void CompleteLevel(UserLevel pLevel, PlayFieldStatistics pStatistics);

        void CompleteEpisode(UserEpisode pEpisode);

        void ChangeCurrency(int pDelta);

        void OpenBoost(Item pItem);

        void UseBoost(UserItem pItem);
    }
}
