using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace VELVOTO.Tests
{
    public class J25VictoryTests
    {
        [Fact]
        public void ClearedLevelSavesBestTimeShowsStarsUnlocksNextLevelAndReturnsToWarRoom()
        {
            LevelScene.Play(new LevelSpec { Name = "J25Level", NextLevel = "J25Next" });
            LevelScene.Travel(LevelScene.Points[1]);
            Assert.True(LevelScene.Fight(1, () => Engine.AnimatorStateName(LevelScene.LevelAnimator) == "Outro", 30f));
            Engine.Step();

            float time = GameplayManager.Instance.TotalLevelGameplayTime;
            Assert.InRange(time, 1f, 60f);
            Assert.Equal(time, PlayerProgress.GetLevelTiming("SpaceMan.J25Level"));
            Assert.True(PlayerProgress.IsLevelUnlocked("SpaceMan.J25Next"));

            var panel = InGameUIManager.Instance.Get<VictoryPanel>("_victoryPanel");
            Assert.True(panel.gameObject.activeSelf);
            var animator = panel.Get<Animator>("_animator");
            Assert.Equal(3, animator.GetInteger("StarCount"));
            Assert.True(Engine.IsTriggerSet(animator, "Intro"));
            Assert.Contains("NewRecord", panel.Get<System.Collections.Generic.Queue<string>>("_animationQueue")); // a first clear
            Assert.Equal("Next Level", InGameUIManager.Instance.VictoryPanelNextLevelPrettyName);
            Assert.StartsWith("00:0", panel.Get<Text>("_levelTimeText").text);

            panel.OnReturnToWarroom();
            Assert.True(Engine.RunUntil(() => Engine.AnimatorStateName(LevelScene.ScreenAnimator) == "WarRoom", 3f));
        }

        [Fact]
        public void StarThresholdsAreExclusiveAndALevelMissingFromTheSceneDataGetsNone()
        {
            LevelScene.Boot(new LevelSpec { Name = "J25Stars" });
            var screens = ScreenManager.Instance;
            Assert.Equal(3, screens.GetStarCountForTiming("J25Stars", Character.SpaceMan, 59.9f));
            Assert.Equal(2, screens.GetStarCountForTiming("J25Stars", Character.SpaceMan, 60f));
            Assert.Equal(1, screens.GetStarCountForTiming("J25Stars", Character.SpaceMan, 90f));
            Assert.Equal(0, screens.GetStarCountForTiming("J25Stars", Character.SpaceMan, 120f));
            Assert.Equal(0, screens.GetStarCountForTiming("Missing", Character.SpaceMan, 1f));
        }
    }
}
