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
            LevelScene.Travel(LevelScene.Points[1]);
            LevelScene.Look(LevelScene.Points[0]);
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "GameOver", 10f));
            Engine.Run(0.1f);
        }

        [Fact]
        public void TimerOutShowsTheReasonTryAgainReplaysAndWarRoomReturns()
        {
            LevelScene.Play(new LevelSpec { Name = "J24Level", Areas = new[] { new AreaSpec { ClearingTime = 3f } } });
            LevelScene.Travel(LevelScene.Points[1]);
            LevelScene.Look(LevelScene.Points[0]);
            var manager = GameplayManager.Instance;
            Assert.True(Engine.RunUntil(() => !manager.GameTimer.IsRunning, 4f));

            // A second game over while the first plays out changes nothing.
            manager.GameOver(FailureReason.OVERRUN);
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "GameOver", 5f));
            Engine.Run(0.1f);
            Assert.Equal(FailureReason.OUT_OF_TIME, ScreenManager.Instance.GameplayFailureReason);
            Assert.Equal("Out of time", LevelScene.GameOverUI.Get<Text>("_gameOverHeader").text);
            Assert.Equal("The clock ran out.", LevelScene.GameOverUI.Get<Text>("_failureReason").text);
            Assert.Equal(1f, Time.timeScale);

            // Try again reloads the cached level through its transition: the intro runs anew.
            Engine.Click(LevelScene.TryAgainButton.gameObject);
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "J24Level" && LevelScene.Points[1].gameObject.activeSelf
                && !LevelScene.Points[0].gameObject.activeSelf, 5f));
            Assert.Equal("Intro", Engine.AnimatorStateName(LevelScene.LevelAnimator));

            // Out of time again; War room leaves the game over screen.
            TimeOut();
            Engine.Click(LevelScene.WarRoomButton.gameObject);
            Assert.True(Engine.RunUntil(() => Engine.AnimatorStateName(LevelScene.ScreenAnimator) == "WarRoom", 2f));
        }
    }
}
