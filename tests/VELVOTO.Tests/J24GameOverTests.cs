using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace VELVOTO.Tests
{
    public class J24GameOverTests
    {
        // Enters the first area and looks up, away from every enemy, until the game is over.
        static void LookAway()
        {
            LevelScene.Travel(Boot.Points[1]);
            Boot.Look(Boot.Points[1].transform.position + new Vector3(0f, 50f, 1f));
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "GameOver", 15f));
            Engine.Run(0.1f);
            Assert.Equal(1f, Time.timeScale);
        }

        static void AssertReason(FailureReason reason, string header, string body)
        {
            Assert.Equal(reason, ScreenManager.Instance.GameplayFailureReason);
            Assert.Equal(header, Boot.GameOverUI.Get<Text>("_gameOverHeader").text);
            Assert.Equal(body, Boot.GameOverUI.Get<Text>("_failureReason").text);
        }

        [Fact]
        public void OverrunAndTimerOutShowTheirReasonTryAgainReplaysAndWarRoomReturns()
        {
            // Four henchmen left alone come along their path and fill the hero's four fighting slots.
            LevelScene.Play(new LevelSpec
            {
                Areas = new[] { new AreaSpec { Waves = new[] { new[] { 0.1f, 0.2f, 0.3f, 0.4f } } } },
                Content = LevelScene.Path(new Vector3(0f, 0f, 7.5f), new Vector3(0f, 0f, 3f))
            });
            LookAway();
            AssertReason(FailureReason.OVERRUN, "Overrun", "They got you.");

            // Try again reloads the cached level through its transition: the intro runs anew.
            Assert.True(Boot.Click("TryAgain"));
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "SpaceMan_Level_01" && Boot.Points[1].gameObject.activeSelf
                && !Boot.Points[0].gameObject.activeSelf, 5f));
            Assert.Equal("Intro", Engine.AnimatorStateName(Boot.LevelAnimator));

            // The area's clearing time runs out before its enemy comes; War room leaves the game over screen.
            LevelScene.Play(new LevelSpec { Areas = new[] { new AreaSpec { ClearingTime = 3f, Waves = new[] { new[] { 10f } } } } });
            LookAway();
            AssertReason(FailureReason.OUT_OF_TIME, "Out of time", "The clock ran out.");
            Assert.True(Boot.Click("WarRoom"));
            Assert.True(Engine.RunUntil(() => Engine.AnimatorStateName(LevelScene.ScreenAnimator) == "WarRoom", 2f));
        }
    }
}
