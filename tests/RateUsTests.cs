/*
 * Exercises the rate-us prompt through RateUs.Rate, which takes a level number, and the Android
 * pop-up it opens. A Remind answer lets a later call open a new pop-up, while Rated or Declined
 * answers stop further ones. Each answer is logged to FlurryAgent with its level and result.
 */
using CyvoVia.Gourmania.Model;
using Xunit;

namespace Tests
{
    public class RateUsTests
    {
        [Fact]
        public void RemindAsksAgainAndRatedStops()
        {
            Engine.StartGame();

            RateUs.Rate(6);
            AndroidRateUsPopUp lDialog = AndroidRateUsPopUp.Last;
            Assert.Equal(new[] { "Rate the game", "Rate", "Later", "No, thanks" }, new[] { lDialog.Title, lDialog.Rate, lDialog.Remind, lDialog.Decline });
            lDialog.Answer(AndroidDialogResult.REMIND);

            // After Remind at level 6, level 12 opens a fresh dialog object instead of reusing the
            // first.
            RateUs.Rate(12);
            Assert.NotSame(lDialog, AndroidRateUsPopUp.Last);
            AndroidRateUsPopUp.Last.Answer(AndroidDialogResult.RATED);
            // After Rated, level 13 opens nothing, so only two pop-ups are counted.
            RateUs.Rate(13);

            Assert.Equal(2, AndroidRateUsPopUp.Calls.Count);
            // The level 12 log entry is waited for rather than asserted at once.
            Engine.RunUntil(() => FlurryAgent.Calls.Has("RateUs_Choice {Last_Level=12, Result=RATED}"));
            Assert.True(FlurryAgent.Calls.Has("RateUs_Choice {Last_Level=6, Result=REMIND}"));
        }

        [Fact]
        public void DeclinedStops()
        {
            Engine.StartGame();

            RateUs.Rate(6);
            AndroidRateUsPopUp.Last.Answer(AndroidDialogResult.DECLINED);
            // After Decline, even the next level opens no second pop-up.
            RateUs.Rate(7);

            Assert.Single(AndroidRateUsPopUp.Calls);
        }
    }
}
