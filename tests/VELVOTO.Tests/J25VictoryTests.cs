using Player;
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
            LevelScene.Play(new LevelSpec());
            LevelScene.Travel(Boot.Points[1]);
            Assert.True(LevelScene.Fight(1, () => Engine.AnimatorStateName(Boot.LevelAnimator) == "Outro", 30f));
            Engine.Step();

            float time = GameplayManager.Instance.TotalLevelGameplayTime;
            Assert.InRange(time, 1f, 60f);
            Assert.Equal(time, PlayerProgress.GetLevelTiming("SpaceMan.SpaceMan_Level_01"));
            Assert.True(PlayerProgress.IsLevelUnlocked("SpaceMan.SpaceMan_Level_02"));

            var panel = InGameUIManager.Instance.Get<VictoryPanel>("_victoryPanel");
            Assert.True(panel.gameObject.activeSelf);
            var animator = panel.Get<Animator>("_animator");
            Assert.Equal(3, animator.GetInteger("StarCount"));
            Assert.True(Engine.IsTriggerSet(animator, "Intro"));
            Assert.Contains("NewRecord", panel.Get<System.Collections.Generic.Queue<string>>("_animationQueue")); // a first clear
            Assert.Equal("Level 2", InGameUIManager.Instance.VictoryPanelNextLevelPrettyName);
            Assert.StartsWith("00:0", panel.Get<Text>("_levelTimeText").text);

            panel.OnReturnToWarroom();
            Assert.True(Engine.RunUntil(() => Engine.AnimatorStateName(LevelScene.ScreenAnimator) == "WarRoom", 3f));
        }

        [Fact]
        public void StarThresholdsAreExclusiveAndALevelMissingFromTheSceneDataGetsNone()
        {
            LevelScene.Prepare(new LevelSpec());
            var screens = ScreenManager.Instance;
            Assert.Equal(3, screens.GetStarCountForTiming("SpaceMan_Level_01", Character.SpaceMan, 179.9f));
            Assert.Equal(2, screens.GetStarCountForTiming("SpaceMan_Level_01", Character.SpaceMan, 180f));
            Assert.Equal(1, screens.GetStarCountForTiming("SpaceMan_Level_01", Character.SpaceMan, 240f));
            Assert.Equal(0, screens.GetStarCountForTiming("SpaceMan_Level_01", Character.SpaceMan, 300f));
            Assert.Equal(0, screens.GetStarCountForTiming("Missing", Character.SpaceMan, 1f));
        }
    }
}
