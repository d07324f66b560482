/*
 * Checks which events the analytics service logs to FlurryAgent and the other recorded services,
 * and with what parameter text. It also checks when a level or window event triggers an ad. Each
 * test starts a game, clears Flurry's list, calls the service or opens views, then waits with
 * Logged or Engine.RunUntil, because lines and ads arrive on later frames. The expected strings
 * fix the event names, the parameter order and formats such as Targets_Left, which joins item ids
 * and counts as id=count with &.
 */
using System.Collections.Generic;
using ChartboostSDK;
using CyvoVia.Gourmania.Model;
using CyvoVia.Gourmania.Model.Play.Field;
using CyvoVia.Gourmania.Model.Static.Bank;
using CyvoVia.Gourmania.Model.Static.Items;
using CyvoVia.Gourmania.Model.User;
using CyvoVia.Gourmania.Model.User.Requests;
using CyvoVia.Gourmania.View;
using CyvoVia.Gourmania.View.Windows;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AnalyticsTests
    {
        /// <summary>
        /// Flurry's calls are cleared after start-up, so each test sees only the events it causes.
        /// </summary>
        private static IAnalytics StartGame()
        {
            IAnalytics lAnalytics = Engine.StartGame().Service<Analytics>();
            FlurryAgent.Calls.Clear();
            return lAnalytics;
        }

        /// <summary>
        /// Runs frames until Flurry has logged the line, plus the 0.8 s that ads wait.
        /// </summary>
        private static void Logged(string pLine)
        {
            Engine.RunUntil(() => FlurryAgent.Calls.Has(pLine));
            // Waiting a full second, past the ad delay, lets a DoesNotContain check fail if an ad
            // was going to show.
            Engine.RunFor(1);
        }

        [Fact]
        public void SessionStartsWithTheVersionAndEndsOnce()
        {
            // The scene is built by hand instead of with StartGame, because Reset sets the version
            // to 1.0 and the new version must be in place before start-up logs it.
            Engine.Reset();
            Application.version = "2.5";
            Example.Program.BuildScene();
            // One frame is enough for the install line and for the version and session-start
            // lines, in that order.
            Player.Frame();

            Assert.Equal(new[] { "install" }, RenatusTracking.Calls);
            Assert.Equal(new[] { "version 2.5", "start session" }, FlurryAgent.Calls);
            Player.Quit();
            // Quitting must log end session exactly once.
            Assert.Single(FlurryAgent.Calls.FindAll(i => i == "end session"));
        }

        [Fact]
        public void LevelEventsAndTheirAds()
        {
            IAnalytics lAnalytics = StartGame();
            UserData lUser = lAnalytics.UserData;
            // CollectedLeft[2] = 5 produces the Targets_Left=2=5 text in the lose line below.
            PlayFieldStatistics lStatistics = new PlayFieldStatistics { Score = 900, Stars = 2, MovesLeft = 4 };
            lStatistics.CollectedLeft[2] = 5;

            // A start with a boss help count of 2 is expected to log Play_Boss_Choise before
            // Play_Level. Level 1 with a count of 0 logs only Play_Level.
            lAnalytics.OnLevelStart(lUser.Levels.All[6], 2);
            lAnalytics.OnLevelStart(lUser.Levels.All[1], 0);
            lAnalytics.OnLevelStop(lUser.Levels.All[1], lStatistics, true);
            Logged("Level_Win {Level_Id=1, Score=900, Stars=2, Moves_Left=4}");
            Assert.Equal(new[] { "Play_Boss_Choise {Level_Id=6, Boss_Help=2}", "Play_Level {Level_Id=6}", "Play_Level {Level_Id=1}" }, FlurryAgent.Calls.GetRange(0, 3));
            // Winning level 1 shows no Chartboost interstitial. After level 1 is marked finished,
            // a win on level 2 does show one.
            Assert.Empty(Chartboost.Calls.FindAll(i => i.StartsWith("show")));

            lUser.Levels.All[1].IsFinished = true;
            lAnalytics.OnLevelStop(lUser.Levels.All[2], lStatistics, true);
            Logged("Level_Win {Level_Id=2, Score=900, Stars=2, Moves_Left=4}");
            Assert.True(Chartboost.Calls.Has("show interstitial level_completed_ppa"));

            // With MovesRepair set, the lose is expected to show no AppLovin interstitial. A lose
            // with null statistics shows one and logs only the level id.
            lStatistics.MovesRepair = 1;
            lAnalytics.OnLevelStop(lUser.Levels.All[2], lStatistics, false);
            Logged("Level_Loose {Level_Id=2, Score=900, Targets_Left=2=5}");
            Assert.DoesNotContain("show interstitial", AppLovin.Calls);
            lAnalytics.OnLevelStop(lUser.Levels.All[2], null, false);
            Logged("Level_Loose {Level_Id=2}");
            Assert.Contains("show interstitial", AppLovin.Calls);

            // Progress on level 6 logs Open_Level for level 7, tags passed_level=6 on OneSignal
            // and opens the rate popup.
            lAnalytics.OnLevelProgress(lUser.Levels.All[6]);
            Logged("Open_Level {Level_Id=7, Install_Date=" + lUser.Resources.InstallTime + "}");
            Assert.True(OneSignal.Calls.Has("tag passed_level=6"));
            Assert.Equal("Rate the game", AndroidRateUsPopUp.Last.Title);
        }

        [Fact]
        public void PaidWinsShowNoAd()
        {
            IAnalytics lAnalytics = StartGame();
            lAnalytics.UserData.Levels.All[1].IsFinished = true;
            // The previous level is finished, which would lead to an ad after a win, so the paying
            // flag alone must hold it back.
            lAnalytics.UserData.Resources.IsPaying = true;

            // Empty statistics log zero for score, stars and moves.
            lAnalytics.OnLevelStop(lAnalytics.UserData.Levels.All[2], new PlayFieldStatistics(), true);
            Logged("Level_Win {Level_Id=2, Score=0, Stars=0, Moves_Left=0}");

            Assert.DoesNotContain("show interstitial level_completed_ppa", Chartboost.Calls);
        }

        [Fact]
        public void EconomyAndSocialEvents()
        {
            IAnalytics lAnalytics = StartGame();
            UserData lUser = lAnalytics.UserData;
            // CurrentLevel 4 is the Level_Id of the booster buy line.
            lUser.Resources.CurrentLevel = 4;
            // A FriendsHelpCount of 3 makes the first episode-2 open log Content_Lock_Friends.
            // Lowered to 2, the next open logs Content_Lock_Time.
            lUser.Episodes.All[2].FriendsHelpCount = 3;
            Billing.LastToken = "token";

            lAnalytics.OnEpisodeOpen(lUser.Episodes.All[1], true);
            lAnalytics.OnEpisodeOpen(lUser.Episodes.All[2], false);
            lUser.Episodes.All[2].FriendsHelpCount = 2;
            lAnalytics.OnEpisodeOpen(lUser.Episodes.All[2], false);
            // Of the two buys only item 38 logs a line, and the two uses together log a single
            // Lives_Refill line.
            lAnalytics.OnItemBuy(lUser.Items.All[12], new ItemPrice(), 1);
            lAnalytics.OnItemBuy(lUser.Items.All[38], new ItemPrice(), 1);
            lAnalytics.OnItemUse(lUser.Items.All[34], 1);
            lAnalytics.OnItemUse(lUser.Items.All[12], 1);
            lAnalytics.OnTakeDailyBonus(3, null);
            lAnalytics.OnMovesRepair(lUser.Levels.All[1], new Item { Id = 5 }, new ItemPrice { Count = 9 });
            // A null price drops the Price parameter from the PlayOn line.
            lAnalytics.OnMovesRepair(lUser.Levels.All[1], new Item { Id = 5 }, null);
            lAnalytics.OnBoostUse(lUser.Levels.All[1], lUser.Items.All[35]);
            lAnalytics.OnGiftAdvertising(GiftAdvertisingType.Episode, lUser.Episodes.All[2]);
            // A Boost gift with an object that is not an item logs only the type and the last
            // level.
            lAnalytics.OnGiftAdvertising(GiftAdvertisingType.Boost, "not an item");
            // Friends_Count is the length of the id array: 1 here and 2 in the next request.
            lAnalytics.OnRequest(new UserRequest { Type = UserRequestType.Life, Status = UserRequestStatus.Sent }, new[] { "a" });
            lAnalytics.OnRequest(new UserRequest { Type = UserRequestType.Episode, Data = 2 }, new[] { "a", "b" });
            lAnalytics.OnPay(new BankProduct { Id = 3, Type = BankProductType.Coins, Count = 500, Product = "coins_medium" });
            lAnalytics.OnPay(new BankProduct { Id = 7, Type = BankProductType.Coins, Product = "lives_infinite" });
            // The tracking orders arrive on later frames, so the test waits for the second one
            // before reading any list.
            Engine.RunUntil(() => RenatusTracking.Calls.Has("order {r=token, p=lives_infinite, t=3}"));

            Assert.Equal(new[]
            {
                "Content_Lock_Coins {Episode_Id=1}", "Content_Lock_Complete {Episode_Id=1}",
                "Content_Lock_Friends {Episode_Id=2}", "Content_Lock_Complete {Episode_Id=2}",
                "Content_Lock_Time {Episode_Id=2}", "Content_Lock_Complete {Episode_Id=2}",
                "Buy_Booster_Success {Boost_Id=38, Level_Id=4}", "Lives_Refill {Last_Level=1}", "Bonus_Collect {Day=3}",
                "PlayOn {Level_Id=1, Item_Id=5, Price=9}", "PlayOn {Level_Id=1, Item_Id=5}", "Boost_Use {Level_Id=1, Boost_Id=35}",
                "Show_Ads {Ad_Type=Episode, Last_Level=1, Episode_Id=2}", "Show_Ads {Ad_Type=Boost, Last_Level=1}",
                "Ask_life_send {Last_Level=1, Friends_Count=1}", "Ask_unlock {Last_Level=1, Friends_Count=2, Episode_Id=2}",
                "Coins_buy_Success {Coins_Count=500, Last_Level=1, Install_Date=" + lUser.Resources.InstallTime + "}"
            }, FlurryAgent.Calls);
            Assert.True(RenatusTracking.Calls.Has("order {r=token, p=coins_medium, t=5}"));
        }

        [Fact]
        public void WindowsLogAndShowTheirAds()
        {
            GameObject lMain = Engine.StartGame();
            ViewController lView = lMain.GetComponent<ViewController>();
            UserData lUser = lMain.Service<IAnalytics>().UserData;
            // Zero lives makes the lives window log NoLifes. The fail window's two CollectedLeft
            // entries give Targets_Left=1=3&7=1.
            lUser.Resources.Lives = 0;
            lUser.Resources.CurrentLevel = 2;
            LevelTargetsFailWindow lFail = new GameObject("Fail").AddComponent<LevelTargetsFailWindow>();
            lFail.Statistics = new PlayFieldStatistics { Level = lUser.Levels.All[2] };
            lFail.Statistics.CollectedLeft[1] = 3;
            lFail.Statistics.CollectedLeft[7] = 1;
            BankWindow lBank = new GameObject("Bank").AddComponent<BankWindow>();
            lBank.Referrer = "shop";
            LivesAddWindow lLives = new GameObject("Lives").AddComponent<LivesAddWindow>();
            FlurryAgent.Calls.Clear();

            lView.Open(new GameObject("Bonus").AddComponent<DailyBonusWindow>());
            lView.Open(lLives);
            BoostAddWindow lBoost = new GameObject("Boost").AddComponent<BoostAddWindow>();
            lBoost.Item = new Item { Id = 41 };
            lView.Open(lBoost);
            lView.Open(lBank);
            lView.Open(lFail);
            // Closing the bank window is expected to show Chartboost's bank_close_ppa
            // interstitial, which arrives on a later frame.
            lView.Close(lLives);
            lView.Close(lBank);
            Engine.RunUntil(() => Chartboost.Calls.Has("show interstitial bank_close_ppa"));

            Assert.Equal(new[]
            {
                "Bonus_Window", "NoLifes {Last_Level=1}", "Buy_Booster_Click {Boost_Id=41, Level_Id=2}",
                "Coins_bank_open {Bank_Referrer=shop, Last_Level=1}", "PreLoose {Level_Id=2, Targets_Left=1=3&7=1}"
            }, FlurryAgent.Calls);
            // The last AppLovin call must be an interstitial.
            Assert.Equal("show interstitial", AppLovin.Calls[AppLovin.Calls.Count - 1]);
        }
    }
}
