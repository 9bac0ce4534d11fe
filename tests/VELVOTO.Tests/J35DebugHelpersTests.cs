using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace VELVOTO.Tests
{
    public class J35DebugHelpersTests
    {
        [Fact]
        public void SceneSwitcherWrapsOverTheRigScenesAndTheOverlaysRun()
        {
            TestHost.Fresh();
            // Three main scenes, then the two rig scenes that the switcher leaves out.
            Engine.SetBuildScenes("Menu", "Level1", "Level2", "Rig1", "Rig2");
            // Only the three main scenes get a switcher, since the switcher never lands on a rig
            // scene.
            foreach (var scene in new[] { "Menu", "Level1", "Level2" })
                Engine.RegisterScene(scene, () => new GameObject("Debug").AddComponent<SceneSwitcher>());
            Engine.LoadScene("Menu");

            string Next(bool forward)
            {
                var switcher = Object.FindObjectOfType<SceneSwitcher>();
                if (forward) switcher.LoadNextScene(); else switcher.LoadPreviousScene();
                Engine.Step();
                return SceneManager.GetActiveScene().name;
            }
            Assert.Equal("Level1", Next(true));
            Assert.Equal("Level2", Next(true));
            // Forward from the last main scene wraps to Menu, and backward from Menu goes to
            // Level2.
            Assert.Equal("Menu", Next(true));
            Assert.Equal("Level2", Next(false));
            Assert.Equal("Level1", Next(false));

            // The FPS label starts hidden; the log viewer draws on every GUI pass.
            Text fps = null;
            Reporter reporter = null;
            Engine.Build(() =>
            {
                fps = new GameObject("FPS").AddComponent<Text>();
                new GameObject("Counter").AddComponent<FPSCounter>().text = fps;
                var viewer = new GameObject("Reporter");
                reporter = viewer.AddComponent<Reporter>();
                viewer.AddComponent<ReporterGUI>();
            });
            // The FPS label is hidden as soon as the counter is built.
            Assert.False(fps.gameObject.activeSelf);
            Engine.Run(0.1f);
            // DrawCount counts ReporterGUI's passes during the 0.1 s run.
            Assert.Equal(5, reporter.DrawCount);
        }
    }
}
