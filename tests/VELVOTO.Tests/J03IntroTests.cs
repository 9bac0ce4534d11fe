using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace VELVOTO.Tests
{
    using Screens; // before the VELVOTO screens of the same names

    public class J03IntroTests
    {
        [Fact]
        public void IntroLoadsMenuThroughLoadingSceneShowsPanelAndHidesLegalLineUntilExit()
        {
            TestHost.Fresh();
            AudioController.Playing.Clear();
            bool loadingShown = false;
            Engine.RegisterScene("LoadingMenuScene", () => loadingShown = true);
            var animator = MenuHost.Enter(ScriptableObject.CreateInstance<IntroScreen>(),
                g => MenuHost.Child<IntroMainPanel>(g).gameObject.SetActive(false));
            var intro = MenuHost.Panel<IntroMainPanel>();
            var legal = Constants.Scene.GetHelperInContent<LegalLineHelper>();

            Assert.True(loadingShown);
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.True(intro.gameObject.activeSelf);
            Assert.False(legal.gameObject.activeSelf);
            Engine.Step();
            Assert.Contains(AudioController.Playing, a => a.AudioID == "Music_MainMenu");

            animator.SetTrigger("Previous");
            Engine.Step();
            Assert.False(intro.gameObject.activeSelf);
            Assert.True(legal.gameObject.activeSelf);
        }
    }
}
