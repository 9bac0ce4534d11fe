/*
 * Tests the rate prompt on the second menu scene. Saved progress is reset through reflection, and
 * each simulated launch clears hasRanOnAppStart and fires the title's intro end event. The prompt
 * needs the launch countdown at zero and a saved best level time. Later hides it and restarts the
 * countdown, while Rate opens the review page and saves the rating.
 */
using System.Reflection;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace VELVOTO.Tests
{
    using VELVOTO.UI; // before the global panels of the same names

    public class J06RateAppTests
    {
        [Fact]
        public void PromptAfterTheCountdownAndABestTimeLaterRestartsRateRecords()
        {
            TestHost.Fresh();
            // Saved progress: no level time yet, one launch left on the countdown.
            typeof(PlayerProgress).GetField("_data", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, new PlayerProgress.PlayerProgressEntry());
            // With one launch left, the first simulated launch brings the countdown to 0.
            PlayerProgress.AppRatingData.CurrentLaunchesUntilRatingReminder = 1;
            Engine.Build(Boot.SecondMenuScene);
            var scene = Boot.Menu;
            var title = scene.MainMenu.GetPanel<TitlePanel>();
            var popup = scene.MainMenu.GetPanel<RateAppPopup>();

            // The intro leads to the main menu, whose title ends its intro animation: one app launch.
            void Launch()
            {
                // Cleared so the main menu treats the next intro end as a fresh app start.
                scene.MainMenu.Set("hasRanOnAppStart", false);
                title.ConfirmIntroOpening(); // the animation's end event
            }
            Engine.Run(1.1f);
            Assert.False(scene.Intro.gameObject.activeSelf);
            Assert.True(title.gameObject.activeSelf);
            Assert.Equal("Version: 1.0", title.Get<Text>("_version").text);
            Launch();
            Assert.Equal(0, PlayerProgress.AppRatingData.CurrentLaunchesUntilRatingReminder);
            // The countdown is at 0 here, yet with no best time saved nothing shows.
            Assert.False(popup.gameObject.activeSelf); // no best time yet

            // Saving a best time means the next launch meets both conditions.
            PlayerProgress.SetLevelTiming("SpaceMan.SpaceMan_Level_01", false, 42f);
            Launch();
            Assert.True(popup.gameObject.activeSelf);
            popup.Click("_laterButton");
            Assert.False(popup.gameObject.activeSelf);
            // Later restarts the countdown at 4 instead of hiding the prompt for good.
            Assert.Equal(4, PlayerProgress.AppRatingData.CurrentLaunchesUntilRatingReminder);

            Launch();
            Assert.False(popup.gameObject.activeSelf);
            // Forcing the countdown back to 1 skips the remaining launches.
            PlayerProgress.AppRatingData.CurrentLaunchesUntilRatingReminder = 1;
            Launch();
            Assert.True(popup.gameObject.activeSelf);
            int reviews = Prime31.EtceteraAndroid.reviewPageOpenings;
            popup.Click("_rateButton");
            Assert.False(popup.gameObject.activeSelf);
            Assert.Equal(reviews + 1, Prime31.EtceteraAndroid.reviewPageOpenings);
            Assert.True(PlayerProgress.AppRatingData.HasUserRatedApp);
            // The rating is written into the PLAYER_PROGRESS PlayerPrefs string as JSON, not only
            // held in memory.
            Assert.Contains("\"UserHasRatedApp\":true", PlayerPrefs.GetString("PLAYER_PROGRESS"));
            Launch();
            Assert.False(popup.gameObject.activeSelf);
        }
    }
}
