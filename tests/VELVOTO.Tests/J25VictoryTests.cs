using System;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace VELVOTO.Tests
{
    public class J25VictoryTests
    {
        const string Level = "SpaceMan.SpaceMan_Level_01";

        // Plays the level (setup runs once its world is fresh) through its first area to the victory panel.
        static VictoryPanel Win(LevelSpec spec, Action setup = null, float maxSeconds = 30f)
        {
            LevelScene.Prepare(spec);
            if (setup != null) setup();
            LevelScene.Enter(spec.Name);
            LevelScene.Travel(Boot.Points[1]);
            Assert.True(LevelScene.Fight(1, () => Engine.AnimatorStateName(Boot.LevelAnimator) == "Outro", maxSeconds));
            Engine.Step();
            return InGameUIManager.Instance.Get<VictoryPanel>("_victoryPanel");
        }

        [Fact]
        public void ClearedLevelSavesBestTimeShowsStarsUnlocksNextLevelAndReturnsToWarRoom()
        {
            var panel = Win(new LevelSpec());
            float time = GameplayManager.Instance.TotalLevelGameplayTime;
            Assert.InRange(time, 1f, 60f);
            Assert.Equal(time, PlayerProgress.GetLevelTiming("SpaceMan.SpaceMan_Level_01"));
            Assert.True(PlayerProgress.IsLevelUnlocked("SpaceMan.SpaceMan_Level_02"));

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
        public void ASavedBestTimeIsReplacedOnlyWhenBeatenAndJudgesTheStarsAndNonVRUnlocksNoLevel()
        {
            // Without VR, a best time of the level's three-star time exactly, and a slower run (its enemies come after
            // 185 s): the best time stays and earns two stars, no new record; no level is unlocked.
            var panel = Win(new LevelSpec { Areas = new[] { new AreaSpec { ClearingTime = 300f, Waves = new[] { new[] { 185f, 185.5f } } } } },
                () => { PlayerProgress.SetLevelTiming(Level, false, 180f); ScreenManager.Instance.PlayInNonVR = true; }, 210f);
            Assert.Equal(180f, PlayerProgress.GetLevelTiming(Level));
            Assert.Equal(2, panel.Get<Animator>("_animator").GetInteger("StarCount"));
            Assert.DoesNotContain("NewRecord", panel.Get<System.Collections.Generic.Queue<string>>("_animationQueue"));
            Assert.False(PlayerProgress.IsLevelUnlocked("SpaceMan.SpaceMan_Level_02"));

            // A slower best time is replaced by the run's.
            Win(new LevelSpec(), () => PlayerProgress.SetLevelTiming(Level, false, 250f));
            Assert.Equal(GameplayManager.Instance.TotalLevelGameplayTime, PlayerProgress.GetLevelTiming(Level));
        }
    }
}
