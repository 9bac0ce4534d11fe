/*
 * Boots through the intro and checks that the menu scene is reached by way of LoadingMenuScene.
 * The legal line stays hidden while the intro panel is up, and the main menu music starts a step
 * later. After the intro time the screen is MainMenu, the intro panel is inactive and the legal
 * line is shown.
 */
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace VELVOTO.Tests
{
    public class J03IntroTests
    {
        [Fact]
        public void IntroLoadsMenuThroughLoadingSceneShowsPanelAndHidesLegalLineUntilExit()
        {
            TestHost.Fresh();
            AudioController.Playing.Clear();
            Boot.Register();
            bool loadingShown = false;
            Engine.RegisterScene("LoadingMenuScene", () => loadingShown = true);
            Engine.LoadScene(Boot.FirstSceneName);
            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<IntroMainPanel>() != null, 2f));
            var intro = Object.FindObjectOfType<IntroMainPanel>();
            var legal = Constants.Scene.GetHelperInContent<LegalLineHelper>();

            Assert.True(loadingShown);
            Assert.Equal(Boot.MenuScene, SceneManager.GetActiveScene().name);
            Assert.False(legal.gameObject.activeSelf);
            // One engine step is needed before the music shows up in the playing list.
            Engine.Step();
            Assert.Contains(AudioController.Playing, a => a.AudioID == "Music_MainMenu");

            Engine.Run(Boot.IntroTime);
            Assert.Equal("MainMenu", Boot.Screen);
            Assert.False(intro.gameObject.activeSelf);
            Assert.True(legal.gameObject.activeSelf);
        }
    }
}
