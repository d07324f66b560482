/*
 * Mirrors the player's progress onto Google Play Games achievements. Awake subscribes to the
 * connection and achievements-loaded events. Initialize connects, a successful connection loads
 * the achievements, and the load callback updates IsAuth, raises Auth and, once connected, resyncs
 * everything through UpdateProgress. Gameplay hooks queue their work with
 * TaskManager.RunOnMainThread and end in Unlock, Increment or Refresh, each of which returns at
 * once while disconnected. Refresh reconciles an absolute count against the achievement's stored
 * steps, while Increment sends a raw delta; UserData must be assigned before any update runs.
 */
using CyvoVia.Core;
using CyvoVia.Gourmania.Model.Static.Items;
using CyvoVia.Gourmania.Model.User;
using CyvoVia.Gourmania.Model.User.Episodes;
using CyvoVia.Gourmania.Model.User.Levels;
using CyvoVia.Gourmania.Model.User.Items;
using System;
using System.Linq;
using UnityEngine;
using CyvoVia.Gourmania.Model.Play.Field;
using CyvoVia.Gourmania.Model.Static.Levels;
using CyvoVia.Gourmania.Model.Static.Levels.Elements;

namespace CyvoVia.Gourmania.Model
{
    internal sealed class Achievements : MonoBehaviour, IAchievements
    {
        private const string LogTag = "Achievements";

        //PP_earn_coins
        private const string AchievementGainCurrency = "PP_earn_coins";
        /// <summary>
        /// Not 1, so Increment always reports currency gains as incremental steps and never as a
        /// direct unlock.
        /// </summary>
        private const int GainCurrency = 100;
        //PP_spend_coins
        private const string AchievementSpendCurrency = "PP_spend_coins";
        private const int SpendCurrency = 50;
        //PP_episode_{0}
        private const string AchievementEpisode = "PP_episode_{0}";

        //PP_win_boss_{0}
        private const string AchievementWinBoss = "PP_win_boss_{0}";
        /// <summary>
        /// Each threshold gets its own key, for example "PP_win_boss_3", and all of them are
        /// refreshed together with the same current count.
        /// </summary>
        private static readonly int[] WinBossCounts = new int[] { 1, 3, 5, 10, 15 };

        //PP_open_recipe_{0}
        private const string AchievementWinCollection = "PP_open_recipe_{0}";
        private static readonly int[] WinCollectionCounts = new int[] { 1, 3, 5, 10 };

        //PP_finish_levels_on3star
        private const string AchievementGoldNormal = "PP_finish_levels_on3star";
        private const int GoldNormal = 15;
        //PP_gold_star
        private const string AchievementGoldCollection = "PP_gold_star";
        private const int GoldCollection = 3;

        //PP_collect_cake_{0}
        private const string AchievementCollectCommon = "PP_collect_cake_{0}";
        private const int CollectCommon = 1000;
        //PP_wake_kitten
        private const string AchievementCollectCat = "PP_wake_kitten";
        private const int CollectCat = 20;
        //PP_collect_waffle
        private const string AchievementCollectWafer = "PP_collect_waffle";
        private const int CollectWafer = 20;

        //PP_open_?
        private const string AchievementBoostOpen = "PP_open_{0}";
        /// <summary>
        /// Item ids in UserData.Items.All that count as boosters; only these trigger the open and
        /// use achievements, and the array length is the target for "open all".
        /// </summary>
        private static readonly int[] Boosts = new int[] { 34, 35, 40, 41, 42, 44, 45, 47 };
        //PP_open_all_boosters
        private const string AchievementBoostOpenAll = "PP_open_all_boosters";
        //PP_use_?
        private const string AchievementBoostUse = "PP_use_{0}";
        private const int BoostUse = 1;

        /// <summary>
        /// Raised only when IsAuth actually changes, not on every load result.
        /// </summary>
        public event Action Auth;

        public UserData UserData { get; set; }

        public bool IsAuth { get; private set; }

        private void Awake()
        {
            GooglePlayConnection.ActionConnectionResultReceived += OnConnection;
            GooglePlayManager.ActionAchievementsLoaded += OnAchivmentsLoaded;
        }

        /// <summary>
        /// A failed connection does nothing here, so IsAuth and Auth stay unchanged.
        /// </summary>
        private void OnConnection(GooglePlayConnectionResult pResult)
        {
            if (pResult.IsSuccess)
            {
                GooglePlayManager.Instance.LoadAchievements();
            }
        }

        private void OnAchivmentsLoaded(GooglePlayResult pResult)
        {
            // A failed load is only logged, and the code still falls through to sync IsAuth with
            // the live connection state.
            if (pResult.isFailure) Log.Warning(LogTag, "Load error: " + pResult.message);

            if (IsAuth != GooglePlayConnection.Instance.IsConnected)
            {
                IsAuth = GooglePlayConnection.Instance.IsConnected;
                if (Auth != null) Auth();
                if (IsAuth)
                {
                    // The full resync runs only on the change to connected, which catches up on
                    // progress made while offline.
                    UpdateProgress();
                }
            }
        }

        private void Unlock(string pKey, bool pNotification)
        {
            if (!GooglePlayConnection.Instance.IsConnected) return;

            GooglePlayManager.Instance.UnlockAchievement(pKey);
        }

        /// <summary>
        /// Turns an absolute progress count into Play Games calls. The key is resolved to an id and
        /// then to the loaded achievement, and a miss in either step logs a warning and stops.
        /// </summary>
        private void Refresh(string pKey, int pCurrent, int pNeed, bool pNotification)
        {
            if (!GooglePlayConnection.Instance.IsConnected) return;

            string lId = GooglePlayManager.GetAchievementId(pKey);
            if (lId == null)
            {
                Log.Warning(LogTag, "Achievement id not found: " + pKey);
                return;
            }

            GPAchievement lAchievement = GooglePlayManager.Instance.GetAchievement(lId);
            if (lAchievement == null)
            {
                Log.Warning(LogTag, "Achievement not found: " + lId);
                return;
            }

            // A one-step or standard achievement is unlocked once current reaches need.
            if (pCurrent >= pNeed && (pNeed == 1 || lAchievement.type == GPAchievementType.TYPE_STANDARD))
            {
                GooglePlayManager.Instance.UnlockAchievement(pKey);
            }
            else if (lAchievement.type == GPAchievementType.TYPE_INCREMENTAL)
            {
                // Only the gap is sent, so progress never goes backwards. For example, stored
                // steps 2 and current 5 increment by 3, while stored steps 6 and current 5 send
                // nothing.
                int lDelta = pCurrent - lAchievement.currentSteps;
                if (lDelta > 0)
                {
                    GooglePlayManager.Instance.IncrementAchievement(pKey, lDelta);
                }
            }
        }

        /// <summary>
        /// Sends a delta without reading stored progress. pNeed only matters when it is 1: a delta
        /// of 1 with need 1 unlocks directly, and a delta of 0 or less sends nothing.
        /// </summary>
        private void Increment(string pKey, int pDelta, int pNeed, bool pNotification)
        {
            if (!GooglePlayConnection.Instance.IsConnected) return;

            if (pDelta == 1 && pNeed == 1)
            {
                GooglePlayManager.Instance.UnlockAchievement(pKey);
            }
            else if (pDelta > 0)
            {
                GooglePlayManager.Instance.IncrementAchievement(pKey, pDelta);
            }
        }

        public void Initialize()
        {
            TaskManager.RunOnMainThread(() =>
            {
                Log.Debug(LogTag, "Initialize");
                // The connection result comes back asynchronously through OnConnection.
                GooglePlayConnection.Instance.Connect();
            });
        }

        public void UpdateProgress()
        {
            TaskManager.RunOnMainThread(() =>
            {
                // Each episode is refreshed with finished levels against total levels, for example
                // 7 of 10.
                foreach (UserEpisode lEpisode in UserData.Episodes.All.Values)
                {
                    Refresh(string.Format(AchievementEpisode, lEpisode.Id), lEpisode.FinishedCount, lEpisode.Levels.Count, false);
                }

                UpdateWinBoss(false);
                UpdateWinCollection(false);
                UpdateGoldNormal(false);
                UpdateGoldCollection(false);

                // Only boosters that are already available get their open achievement unlocked
                // here.
                foreach (UserItem lItem in Boosts.Select(i => UserData.Items.All[i])
                    .Where(i => i.IsAvalible))
                {
                    Unlock(string.Format(AchievementBoostOpen, lItem.Id), false);
                }
                UpdateBoostsOpenAll(false);
            }, 1);
        }

        public void Show()
        {
            TaskManager.RunOnMainThread(() =>
            {
                Log.Debug(LogTag, "Show");
                GooglePlayManager.Instance.ShowAchievementsUI();
            });
        }

        public void Reset()
        {
            TaskManager.RunOnMainThread(() =>
            {
                Log.Debug(LogTag, "Reset");
                GooglePlayManager.Instance.ResetAllAchievements();
            });
        }

        /// <summary>
        /// Reports a finished level: the episode's progress, the element counts collected in the
        /// level, and the win and gold tallies for the level's type.
        /// </summary>
        public void CompleteLevel(UserLevel pLevel, PlayFieldStatistics pStatistics)
        {
            TaskManager.RunOnMainThread(() =>
            {
                if (pLevel.Episode != null)
                {
                    Refresh(string.Format(AchievementEpisode, pLevel.Episode.Id), pLevel.Episode.FinishedCount, pLevel.Episode.Levels.Count, true);
                }

                foreach (var lItem in pStatistics.Collected)
                {
                    // Collected keys are cast to LevelElementType. Each common element type has
                    // its own achievement, whose key is formatted from the raw key, and cats and
                    // wafers use fixed keys.
                    LevelElementType lType = (LevelElementType) lItem.Key;

                    if (lType.IsCommon())
                    {    
                        string lKey = string.Format(AchievementCollectCommon, lItem.Key);

                        Increment(lKey, lItem.Value, CollectCommon, true);
                    }
                    else if (lType == LevelElementType.Cat)
                    {
                        Increment(AchievementCollectCat, lItem.Value, CollectCat, true);
                    }
                    else if (lType == LevelElementType.Wafer)
                    {
                        Increment(AchievementCollectWafer, lItem.Value, CollectWafer, true);
                    }
                }

                // The two switches overlap on purpose: a BOSS level updates both the boss-win and
                // gold-normal tallies, a COLLECTION level updates both collection tallies, and a
                // STANDART level only updates gold-normal.
                switch (pLevel.Level.Type)
                {
                    case LevelType.BOSS:
                        UpdateWinBoss(true);
                        break;
                    case LevelType.COLLECTION:
                        UpdateWinCollection(true);
                        break;
                }

                switch (pLevel.Level.Type)
                {
                    case LevelType.STANDART:
                    case LevelType.BOSS:
                        UpdateGoldNormal(true);
                        break;
                    case LevelType.COLLECTION:
                        UpdateGoldCollection(true);
                        break;
                }
            });
        }

        public void CompleteEpisode(UserEpisode pEpisode)
        {
            TaskManager.RunOnMainThread(() =>
            {
                Refresh(string.Format(AchievementEpisode, pEpisode.Id), pEpisode.FinishedCount, pEpisode.Levels.Count, true);
            });
        }

        /// <summary>
        /// The key and need are chosen before queuing and captured by the lambda. Example: -30
        /// picks the spend key with delta 30; 0 also picks the spend key, and Increment then sends
        /// nothing.
        /// </summary>
        public void ChangeCurrency(int pDelta)
        {
            string lKey = null;
            int lDelta = Math.Abs(pDelta);
            int lNeed = 0;

            if (pDelta > 0)
            {
                lKey = AchievementGainCurrency;
                lNeed = GainCurrency;
            }
            else
            {
                lKey = AchievementSpendCurrency;
                lNeed = SpendCurrency;
            }

            TaskManager.RunOnMainThread(() =>
            {
                Increment(lKey, lDelta, lNeed, true);
            });
        }

        public void OpenBoost(Item pItem)
        {
            // Items outside Boosts return early, before any work is queued.
            if (Array.IndexOf(Boosts, pItem.Id) == -1) return;

            TaskManager.RunOnMainThread(() =>
            {
                string lKey = string.Format(AchievementBoostOpen, pItem.Id);
                Unlock(lKey, true);

                // Re-checks the "open all" achievement, because this booster may be the last one
                // missing.
                UpdateBoostsOpenAll(true);
            });
        }

        public void UseBoost(UserItem pItem)
        {
            if (Array.IndexOf(Boosts, pItem.Id) == -1) return;

            TaskManager.RunOnMainThread(() =>
            {
                string lKey = string.Format(AchievementBoostUse, pItem.Id);
                // BoostUse is 1, so one use unlocks the achievement through the direct-unlock
                // branch of Increment.
                Increment(lKey, 1, BoostUse, true);
            });
        }

        /// <summary>
        /// Counts finished BOSS levels and refreshes every threshold. Example: with 4 wins,
        /// thresholds 1 and 3 are met, while incremental 5, 10 and 15 have their steps raised to 4.
        /// </summary>
        private void UpdateWinBoss(bool pNotification)
        {
            int lCurrent = UserData.Levels.All.Values
                .Where(i => i.Level.Type == LevelType.BOSS)
                .Where(i => i.IsFinished)
                .Count();

            foreach (int lCount in WinBossCounts)
            {
                string lKey = string.Format(AchievementWinBoss, lCount);
                Refresh(lKey, lCurrent, lCount, pNotification);
            }
        }

        private void UpdateWinCollection(bool pNotification)
        {
            int lCurrent = UserData.Levels.All.Values
                .Where(i => i.Level.Type == LevelType.COLLECTION)
                .Where(i => i.IsFinished)
                .Count();

            foreach (int lCount in WinCollectionCounts)
            {
                string lKey = string.Format(AchievementWinCollection, lCount);
                Refresh(lKey, lCurrent, lCount, pNotification);
            }
        }

        private void UpdateGoldNormal(bool pNotification)
        {
            // Counts every finished level whose type is not COLLECTION, so boss levels are
            // included.
            int lCurrent = UserData.Levels.All.Values
                .Where(i => i.Level.Type != LevelType.COLLECTION)
                .Where(i => i.IsFinished)
                .Count();

            Refresh(AchievementGoldNormal, lCurrent, GoldNormal, pNotification);
        }

        private void UpdateGoldCollection(bool pNotification)
        {
            // Uses the same filter as UpdateWinCollection, but against a single threshold of 3.
            int lCurrent = UserData.Levels.All.Values
                .Where(i => i.Level.Type == LevelType.COLLECTION)
                .Where(i => i.IsFinished)
                .Count();

            Refresh(AchievementGoldCollection, lCurrent, GoldCollection, pNotification);
        }

        private void UpdateBoostsOpenAll(bool pNotification)
        {
            int lCurrent = Boosts.Select(i => UserData.Items.All[i])
                .Where(i => i.IsAvalible)
                .Count();
            // The target is the booster count (8), so this completes only when every listed
            // booster is available.
            Refresh(AchievementBoostOpenAll, lCurrent, Boosts.Length, pNotification);
        }
    }
}
