/*
 * Checks how the ad service chooses a network for interstitials, rewarded gifts and the more-games
 * panel. Each test starts a game, sets each network's NoContent and Skipped switches, and reads
 * the lines each network records in its Calls list. The tests expect interstitials and gifts to
 * fall through a fixed order of networks. They expect a gift's reward callback to run only for a
 * video that was watched. They expect IsNeedGiftAdvertising to turn false once a type is capped or
 * no network has content.
 */
using ChartboostSDK;
using CyvoVia.Gourmania.Model;
using UnityEngine.Advertisements;
using Xunit;

namespace Tests
{
    public class AdvertisingTests
    {
        [Fact]
        public void InterstitialsComeFromTheFirstNetworkWithContent()
        {
            Engine.StartGame();
            // Only Chartboost's list is cleared, so the later assert can compare it exactly.
            // AppLovin's list keeps its start-up lines and is read from its end.
            Chartboost.Calls.Clear();

            Advertising.EnterGame();
            // Only the last AppLovin line is checked, because earlier lines come from starting the
            // game.
            Assert.Equal(new[] { "show interstitial" }, AppLovin.Calls.GetRange(AppLovin.Calls.Count - 1, 1));
            // With AppLovin empty, the next two interstitials are expected from Chartboost, each
            // tagged with its place.
            AppLovin.NoContent = true;
            Advertising.NoLives();
            Advertising.LevelComplete();
            Assert.Equal(new[] { "show interstitial no_lives_ppa", "show interstitial level_completed_ppa" }, Chartboost.Calls);

            Chartboost.NoContent = true;
            Advertising.LevelFail();
            Advertising.BankClose();
            // With both networks empty, the count stays at the two lines above, so no other
            // network is expected to show these interstitials.
            Assert.Equal(2, Chartboost.Calls.Count);
        }

        [Fact]
        public void GiftsFollowEachTypesOrderAndTheCap()
        {
            IAdvertising lAdvertising = Engine.StartGame().Service<Advertising>();
            int lRewards = 0;

            // A Boost gift is expected from MediabrixPlugin and not from Advertisement, so each
            // gift type follows its own network order.
            lAdvertising.ShowGiftAdvertising(GiftAdvertisingType.Boost, () => lRewards++);
            Assert.True(MediabrixPlugin.Calls.Has("show Android_Rescue"));
            Assert.Empty(Advertisement.Calls.FindAll(i => i == "show"));

            Advertisement.NoContent = true;
            lAdvertising.ShowGiftAdvertising(GiftAdvertisingType.Bank, () => lRewards++);
            Assert.True(Chartboost.Calls.Has("show rewarded video bank_ppa"));
            Advertisement.NoContent = false;
            // A null reward callback must be accepted. The reward count is then 2, from the Boost
            // and Bank gifts.
            lAdvertising.ShowGiftAdvertising(GiftAdvertisingType.Lives, null);
            Assert.True(Advertisement.Calls.Has("show"));
            Assert.Equal(2, lRewards);

            // A skipped video gives nothing, from each network that waits for its end.
            Chartboost.Skipped = AppLovin.Skipped = Advertisement.Skipped = true;
            // Three Moves gifts walk down the order as each network is emptied: Advertisement,
            // then Chartboost, then AppLovin. All three videos are skipped, so no reward is added.
            lAdvertising.ShowGiftAdvertising(GiftAdvertisingType.Moves, () => lRewards++);
            Advertisement.NoContent = true;
            lAdvertising.ShowGiftAdvertising(GiftAdvertisingType.Moves, () => lRewards++);
            Chartboost.NoContent = true;
            lAdvertising.ShowGiftAdvertising(GiftAdvertisingType.Moves, () => lRewards++);
            Assert.True(AppLovin.Calls.Has("show rewarded interstitial"));
            Assert.Equal(2, lRewards);

            Assert.False(lAdvertising.IsNeedGiftAdvertising(GiftAdvertisingType.Moves));
            Assert.True(lAdvertising.IsNeedGiftAdvertising(GiftAdvertisingType.Episode));
            // With every network empty, Episode is no longer needed, and showing it gives no
            // reward.
            Chartboost.NoContent = AppLovin.NoContent = Advertisement.NoContent = MediabrixPlugin.NoContent = true;
            Assert.False(lAdvertising.IsNeedGiftAdvertising(GiftAdvertisingType.Episode));
            lAdvertising.ShowGiftAdvertising(GiftAdvertisingType.Episode, () => lRewards++);
            Assert.Equal(2, lRewards);
        }

        [Fact]
        public void MoreGamesShowChartboostsApps()
        {
            IAdvertising lAdvertising = Engine.StartGame().Service<Advertising>();

            Assert.True(lAdvertising.IsNeedMoreGames());
            lAdvertising.ShowMoreGames();

            Assert.True(Chartboost.Calls.Has("show more apps Default"));
        }
    }
}
