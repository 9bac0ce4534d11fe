using System.Linq;
using Player;
using Prime31;
using UnityEngine;
using Vuforia;
using Xunit;

namespace VELVOTO.Tests
{
    public class J32AnalyticsTests
    {
        [Fact]
        public void SessionStartsAndEachJobLogsItsEventWithItsParameters()
        {
            // A new player's second menu starts the session; the character pack is scanned there.
            FlurryAnalytics.apiKey = null;
            FlurryAnalytics.logEnabled = false;
            J09ScanUnlockTests.ScanningMenu();
            Assert.NotNull(FlurryAnalytics.apiKey);
            Assert.True(FlurryAnalytics.logEnabled);
            Boot.Click("Scan");
            Boot.Click("Yes");
            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<VuforiaBehaviour>() != null, 2f));
            Boot.Scan("Walmart");

            // A level lost by time (looking away from its enemies), tried again and won; then the war room's trailer.
            LevelScene.Play(new LevelSpec { Areas = new[] { new AreaSpec { ClearingTime = 8f } } });
            LevelScene.Travel(Boot.Points[1]);
            Boot.Look(Boot.Points[1].transform.position + Vector3.up * 50f);
            // RunUntil keeps trying until the TryAgain button can be clicked.
            Assert.True(Engine.RunUntil(() => Boot.Click("TryAgain"), 15f));
            // The retry puts the hero back in front of the first point.
            Assert.True(Engine.RunUntil(() => Boot.Points[1].gameObject.activeSelf && !Boot.Points[0].gameObject.activeSelf, 5f));
            LevelScene.Travel(Boot.Points[1]);
            Assert.True(LevelScene.Fight(1, () => Engine.AnimatorStateName(Boot.LevelAnimator) == "Outro", 8f));
            // The victory is logged one step after Outro.
            Engine.Step();
            InGameUIManager.Instance.Get<VictoryPanel>("_victoryPanel").OnReturnToWarroom();
            Assert.True(Engine.RunUntil(() => Boot.WarroomAnimator != null && Engine.AnimatorStateName(Boot.WarroomAnimator) == "Warroom.Idle", 10f));
            Boot.Look(Boot.VideoPanel);
            Engine.Click(Boot.PlayButton.gameObject);
            Engine.Run(1f);
            Engine.Pause(true);
            Engine.Pause(false);
            Engine.Quit();

            // Each event is flattened to name(key=value,...), and an event without parameters
            // gives name().
            var logged = FlurryAnalytics.events.Select(e => e.name + "(" + string.Join(",", (e.parameters ?? new()).Select(p => p.Key + "=" + p.Value)) + ")").ToList();
            Assert.Contains("OnEnterScene(Scene=WarRoom)", logged);
            const string level = "Scene=SpaceMan.SpaceMan_Level_01,Character=SpaceMan";
            // OnEnterScene is left out of the order because it fires on scene loads; the war
            // room's one is checked above.
            Assert.Equal(new[]
            {
                "OnUnlock(Unlockable=CharacterBP)", "OnScanSuccess(Product=Walmart)",
                "OnLevelStart(" + level + ")", "OnActionArea(" + level + ",ActionAreaID=1)", "OnGameOver(" + level + ",Reason=OUT_OF_TIME)",
                "OnLevelStart(" + level + ")", "OnActionArea(" + level + ",ActionAreaID=1)", "OnVictory(Scene=SpaceMan_Level_01,Character=SpaceMan)",
                "OnTrailerStart()", "OnAppPause(Scene=WarRoom)", "OnAppQuit(Scene=WarRoom)"
            }, logged.Where(e => !e.StartsWith("OnEnterScene")));
        }
    }
}
