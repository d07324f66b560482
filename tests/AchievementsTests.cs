/*
 * Tests the achievements service against the Google Play manager, whose Calls list records each
 * unlock, increment, show and reset as one line of text. Connect starts a game, waits for the
 * sign-in push of the booster count and then clears Calls, so a test compares only the lines its
 * own actions cause. The tests that build their own scene reset the engine first and set up the
 * saved player file or the service's stored state before the scene exists. The order of lines in
 * Calls is asserted as well as their content.
 */
using System.IO;
using CyvoVia.Core;
using CyvoVia.Gourmania.Model;
using CyvoVia.Gourmania.Model.Play.Field;
using CyvoVia.Gourmania.Model.Static.Items;
using CyvoVia.Gourmania.Model.User;
using CyvoVia.Gourmania.Model.User.Levels;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AchievementsTests
    {
        /// <summary>
        /// Maps the key to the service's achievement id and returns the step count the service now
        /// holds for it.
        /// </summary>
        private static int Steps(string pKey)
        {
            return GooglePlayManager.Instance.GetAchievement(GooglePlayManager.GetAchievementId(pKey)).currentSteps;
        }

        private static IAchievements Connect()
        {
            IAchievements lAchievements = Engine.StartGame().Service<Achievements>();
            // The booster increment is the line this waits for as the end of the sign-in sync;
            // without clearing Calls afterwards, every test would also see the sync's lines.
            Engine.RunUntil(() => GooglePlayManager.Calls.Has("increment PP_open_all_boosters 2"));
            GooglePlayManager.Calls.Clear();
            return lAchievements;
        }

        [Fact]
        public void SignInPushesOnlyWhatTheServiceLacks()
        {
            Engine.Reset();
            // The service already has one booster step, so the sync must push only the difference:
            // 1 here, giving the 2 steps asserted below.
            GooglePlayManager.Instance.IncrementAchievement("PP_open_all_boosters", 1);
            GPAchievement lEpisode = GooglePlayManager.Instance.GetAchievement(GooglePlayManager.GetAchievementId("PP_episode_2"));
            // Made standard so that episode 2 is expected as an unlock rather than an increment,
            // and set back to incremental right after the wait.
            lEpisode.type = GPAchievementType.TYPE_STANDARD;
            // A saved player with two boss and two collection wins and episode 2 finished.
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "User.json"),
                "{\"lives\":5,\"paying\":false,\"current_level\":12,\"install_time\":1,\"finished_levels\":[5,6,7,8,9,10,11,12],"
                + "\"items\":[34,35],\"friends_help\":{}}");
            // Built after the file is written, so the service starts from this saved player.
            GameObject lMain = Example.Program.BuildScene();
            IAchievements lAchievements = lMain.Service<Achievements>();
            int lAuth = 0;
            lAchievements.Auth += () => lAuth++;

            // PP_open_35 is the unlock this test waits for before asserting.
            Engine.RunUntil(() => GooglePlayManager.Calls.Has("unlock PP_open_35"));
            lEpisode.type = GPAchievementType.TYPE_INCREMENTAL;

            Assert.True(lAchievements.IsAuth);
            Assert.Equal(1, lAuth);
            Assert.True(GooglePlayManager.Calls.Has("increment PP_open_all_boosters 1"));
            Assert.Equal(2, Steps("PP_open_all_boosters"));
            // A zero-step increment must not be sent.
            Assert.False(GooglePlayManager.Calls.Has("increment PP_episode_1 0"));
            Assert.True(GooglePlayManager.Calls.Has("unlock PP_win_boss_1"));
            Assert.True(GooglePlayManager.Calls.Has("unlock PP_open_recipe_1"));
            Assert.True(GooglePlayManager.Calls.Has("unlock PP_episode_2"));
        }

        [Fact]
        public void LevelsPiecesAndBoostsCount()
        {
            IAchievements lAchievements = Connect();
            UserData lUser = lAchievements.UserData;
            UserLevel lBoss = lUser.Levels.All[6];
            lBoss.IsFinished = true;
            lUser.Levels.All[5].IsFinished = true;
            PlayFieldStatistics lStatistics = new PlayFieldStatistics();
            lStatistics.Collected[3] = 40;
            lStatistics.Collected[7] = 2;
            lStatistics.Collected[8] = 1;

            lAchievements.CompleteLevel(lBoss, lStatistics);
            lAchievements.CompleteEpisode(lUser.Episodes.All[1]);
            lAchievements.ChangeCurrency(-30);
            lAchievements.ChangeCurrency(25);
            lAchievements.OpenBoost(new Item { Id = 38 });
            lAchievements.OpenBoost(new Item { Id = 40 });
            lAchievements.UseBoost(lUser.Items.All[34]);
            // Waits for the last expected line, so the full sequence is in Calls before the
            // comparison.
            Engine.RunUntil(() => GooglePlayManager.Calls.Has("unlock PP_use_34"));

            // Two finished levels give episode_1 2; Collected[3]=40, [7]=2 and [8]=1 give cake 40,
            // kitten 2 and waffle 1; the boss win unlocks win_boss_1 and adds 1 to boss 3, 5, 10
            // and 15; -30 and +25 give spend 30 and earn 25; of the two boosts opened, only 40
            // sends a line.
            Assert.Equal(new[]
            {
                "increment PP_episode_1 2", "increment PP_collect_cake_3 40", "increment PP_wake_kitten 2",
                "increment PP_collect_waffle 1", "unlock PP_win_boss_1", "increment PP_win_boss_3 1",
                "increment PP_win_boss_5 1", "increment PP_win_boss_10 1", "increment PP_win_boss_15 1",
                "increment PP_finish_levels_on3star 1", "increment PP_spend_coins 30", "increment PP_earn_coins 25",
                "unlock PP_open_40", "unlock PP_use_34"
            }, GooglePlayManager.Calls);
        }

        [Fact]
        public void NothingIsSentWhileDisconnected()
        {
            Engine.Reset();
            GameObject lUtils = new GameObject("Utils");
            lUtils.AddComponent<TaskManager>();
            Achievements lAchievements = lUtils.AddComponent<Achievements>();
            lAchievements.UserData = new UserData();

            lAchievements.ChangeCurrency(10);
            lAchievements.UpdateProgress();
            // No sign-in happens, so neither call may reach the service even after running for
            // this long.
            Engine.RunFor(1.2);

            Assert.Empty(GooglePlayManager.Calls);
        }

        [Fact]
        public void ShowAndReset()
        {
            IAchievements lAchievements = Connect();

            lAchievements.Show();
            lAchievements.Reset();
            // Waits for exactly two lines, show before reset.
            Engine.RunUntil(() => GooglePlayManager.Calls.Count == 2);

            Assert.Equal(new[] { "show achievements", "reset achievements" }, GooglePlayManager.Calls);
            // Reset clears the booster steps that Connect's sync added.
            Assert.Equal(0, Steps("PP_open_all_boosters"));
        }
    }
}
