using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace VELVOTO.Tests
{
    public class J34LoadingTests
    {
        static string Active { get { return SceneManager.GetActiveScene().name; } }

        [Fact]
        public void LevelsLoadThroughTheirLoadingSceneThenCallBackAndTheFadeEnds()
        {
            TestHost.Fresh();
            // The loading scenes have to be in the build list for the loaders to reach them.
            Engine.SetBuildScenes("Title", "LoadingScene", "LoadingMenuScene", "Level", "MainMenu");
            Engine.LoadScene("Title");

            string calledIn = null;
            int calls = 0;
            Utilities.Instance.LoadLevelAsync("Level", () => { calls++; calledIn = Active; });
            Engine.Step();
            // One step after the call, the level's loading scene is active and the screen has
            // turned landscape.
            Assert.Equal("LoadingScene", Active);
            Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
            Assert.True(Engine.RunUntil(() => calls > 0, 3f));
            // The callback runs only once the target scene is active.
            Assert.Equal("Level", calledIn);
            Engine.Run(1f);
            // Another second brings no second call.
            Assert.Equal(1, calls);

            Utilities.Instance.LoadMenuLevelAsync("MainMenu", () => { calls++; calledIn = Active; });
            Engine.Step();
            Assert.Equal("LoadingMenuScene", Active);
            // Menus load through their own loading scene, in portrait.
            Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
            Assert.True(Engine.RunUntil(() => calls > 1, 3f));
            Assert.Equal("MainMenu", calledIn);

            // The loading screen: hidden at start; a fade in hides the scenery and reaches full
            // alpha, a fade out reaches 0 and hides the canvas.
            LoadingScreenManager loading = null;
            Engine.Build(() =>
            {
                loading = new GameObject("Loading").AddComponent<LoadingScreenManager>();
                loading.LoadingScreenCanvas = new GameObject("Canvas");
                loading.LoadingScreenCanvasGroup = loading.LoadingScreenCanvas.AddComponent<CanvasGroup>();
                loading.Environment = new GameObject("Environment");
                loading.Characters = new GameObject("Characters");
                loading.Lights = new GameObject("Lights");
            });
            Assert.False(loading.LoadingScreenCanvas.activeSelf);
            loading.Fade(duration: 1f);
            // The scenery goes off as soon as the fade starts.
            Assert.False(loading.Environment.activeSelf || loading.Characters.activeSelf || loading.Lights.activeSelf);
            Engine.Run(0.5f);
            Assert.True(loading.LoadingScreenCanvas.activeSelf);
            // Halfway through a 1 s fade from 0 to 1, alpha is about 0.5.
            Assert.InRange(loading.LoadingScreenCanvasGroup.alpha, 0.4f, 0.6f);
            Engine.Run(0.6f);
            Assert.Equal(1f, loading.LoadingScreenCanvasGroup.alpha);
            loading.Fade(1f, 0f, 0.5f, 0.2f);
            Engine.Run(0.1f);
            // The fade out still holds alpha 1 at 0.1 s and has reached 0 by 0.8 s.
            Assert.Equal(1f, loading.LoadingScreenCanvasGroup.alpha);
            Engine.Run(0.7f);
            Assert.Equal(0f, loading.LoadingScreenCanvasGroup.alpha);
            Assert.False(loading.LoadingScreenCanvas.activeSelf);
        }
    }
}
