using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace VELVOTO.Tests
{
    public class J24GameOverTests
    {
        // Enters the area and looks away until its clearing time runs out.
        static void TimeOut()
        {
            LevelScene.Travel(Boot.Points[1]);
            Boot.Look(Boot.Points[0]);
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "GameOver", 10f));
            Engine.Run(0.1f);
        }

        [Fact]
        public void TimerOutShowsTheReasonTryAgainReplaysAndWarRoomReturns()
        {
            LevelScene.Play(new LevelSpec { Areas = new[] { new AreaSpec { ClearingTime = 3f } } });
            LevelScene.Travel(Boot.Points[1]);
            Boot.Look(Boot.Points[0]);
            var manager = GameplayManager.Instance;
            Assert.True(Engine.RunUntil(() => !manager.GameTimer.IsRunning, 4f));

            // A second game over while the first plays out changes nothing.
            manager.GameOver(FailureReason.OVERRUN);
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "GameOver", 5f));
            Engine.Run(0.1f);
            Assert.Equal(FailureReason.OUT_OF_TIME, ScreenManager.Instance.GameplayFailureReason);
            Assert.Equal("Out of time", Boot.GameOverUI.Get<Text>("_gameOverHeader").text);
            Assert.Equal("The clock ran out.", Boot.GameOverUI.Get<Text>("_failureReason").text);
            Assert.Equal(1f, Time.timeScale);

            // Try again reloads the cached level through its transition: the intro runs anew.
            Assert.True(Boot.Click("TryAgain"));
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "SpaceMan_Level_01" && Boot.Points[1].gameObject.activeSelf
                && !Boot.Points[0].gameObject.activeSelf, 5f));
            Assert.Equal("Intro", Engine.AnimatorStateName(Boot.LevelAnimator));

            // Out of time again; War room leaves the game over screen.
            TimeOut();
            Assert.True(Boot.Click("WarRoom"));
            Assert.True(Engine.RunUntil(() => Engine.AnimatorStateName(LevelScene.ScreenAnimator) == "WarRoom", 2f));
        }
    }
}
