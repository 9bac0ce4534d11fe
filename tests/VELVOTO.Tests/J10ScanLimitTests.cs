/*
 * Builds on ScanningMenu with both secret levels unlocked and camera permission given, so every
 * brand scan grants a booster. Three scans of one brand use up its slots and schedule a single
 * reminder about a day ahead. The fourth scan shows the limit panel with a countdown that falls
 * with engine time, and it grants nothing. The character pack is then scanned five times and never
 * meets a limit.
 */
using System;
using System.Linq;
using Player;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using VELVOTO.UI;
using Vuforia;
using Xunit;
using static VELVOTO.Tests.J09ScanUnlockTests;

namespace VELVOTO.Tests
{
    public class J10ScanLimitTests
    {
        [Fact]
        public void FourthScanOfABrandInADayShowsTheWaitAndTheCharacterPackIsNeverLimited()
        {
            var menu = ScanningMenu();
            EtceteraAndroid.scheduledNotifications.Clear();
            // With both secret levels owned, a brand scan can only give a booster.
            LockedContentManager.UnlockItem("HeroGuy.SECRET");
            LockedContentManager.UnlockItem("SpaceMan.SECRET");
            PlayerProgress.SetCameraPermission(true);
            Boot.Click("Scan");
            Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<VuforiaBehaviour>() != null, 2f));

            // Three scans of the brand: a booster each; the third takes the last slot, so a reminder is scheduled.
            for (int i = 0; i < 3; i++)
            {
                Boot.Scan("Oreo");
                Confirm<BoosterReceivedPanel>("_oKButton");
            }
            var reminder = EtceteraAndroid.scheduledNotifications.Values.Single();
            Assert.Equal("You can scan Oreo again.", reminder.subtitle);
            // A day is 86400 seconds, and the lower bound allows for time that passes after the
            // scan.
            Assert.InRange(reminder.secondsFromNow, 86300, 86400);

            // The fourth: no booster, the wait shown and counted down on the engine's clock.
            var limit = menu.GetPanel<UI.ScanLimitReachedPanel>();
            var timer = limit.Get<Text>("_timerText");
            Boot.Scan("Oreo");
            Assert.True(limit.gameObject.activeSelf);
            // The wait starts just under 24 hours and is shown as hh:mm:ss.
            Assert.Matches("^23:59:[0-5][0-9]$", timer.text);
            var shown = TimeSpan.Parse(timer.text);
            Engine.Run(1.1f);
            // 1.1 seconds of engine time lower the shown wait by exactly one whole second.
            Assert.Equal(shown - TimeSpan.FromSeconds(1), TimeSpan.Parse(timer.text));
            // The fourth scan added no booster to the three won before it.
            Assert.Equal(4, PlayerProgress.GetBoosterCount());
            // There is still one reminder, since the limited scan schedules no second one.
            Assert.Single(EtceteraAndroid.scheduledNotifications);
            Confirm<UI.ScanLimitReachedPanel>("_oKButton");

            // The character pack, scanned more often still.
            Boot.Scan("Walmart");
            Confirm<SecretLevelUnlockedPanel>("_backButton");
            // Four more scans, past the brand's three, each only report that the pack is already
            // unlocked.
            for (int i = 0; i < 4; i++)
            {
                Boot.Scan("Walmart");
                Confirm<AlreadyUnlockedPanel>("_oKButton");
            }
        }
    }
}
