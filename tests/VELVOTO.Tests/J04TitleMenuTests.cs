/*
 * Drives the title menu after setting a private static flag on the title panel. It checks the
 * version text and that clicks are dropped while the panel's intro clip plays. It checks that Play
 * opens the mode choice and Cancel closes it, and that each button sets exactly one animator
 * trigger and leads to its screen. It then builds the older TitleScreenManager by hand and checks
 * its state setter and LoadGameScene.
 */
using System.Reflection;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace VELVOTO.Tests
{
    public class J04TitleMenuTests
    {
        [Fact]
        public void TitleButtonsSetTheirTriggersAndThePanelLocksAfterTheFirstClick()
        {
            TestHost.Fresh();
            Boot.Register();
            // Sets the private static bRuninngFirstTime field to true through reflection before
            // the scene loads.
            typeof(TitlePanel).GetField("bRuninngFirstTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
            Engine.LoadScene(Boot.FirstSceneName);
            Assert.True(Engine.RunUntil(() => Boot.Screen == "MainMenu", Boot.IntroTime + 2f));
            var animator = Object.FindObjectOfType<ScreenManager>().GetComponent<Animator>();
            Assert.Equal("Version: 1.0", Object.FindObjectOfType<TitlePanel>().Get<Text>("_version").text);

            // Locked while its intro clip plays: the click is dropped. Then Play opens the mode choice.
            Boot.Click("Play");
            Assert.DoesNotContain("Nope", Boot.Buttons());
            // Waiting one clip length plus a margin unlocks the panel.
            Engine.Run(Boot.ClipLength + 0.1f);
            Boot.Click("Play");
            Assert.Contains("Nope", Boot.Buttons());
            Boot.Click("Cancel");
            Assert.DoesNotContain("Nope", Boot.Buttons());

            // Each button sets its trigger; the panel then stays locked, so a second click is dropped.
            foreach (var (button, back) in new[] { ("Settings", "Cancel"), ("Gallery", "Back"), ("Facebook", "Cancel"), ("Scan", null) })
            {
                Boot.Click(button);
                // A Play click right after another button must not open the mode choice, because
                // the panel stays locked after the first click.
                Boot.Click("Play");
                Assert.DoesNotContain("Nope", Boot.Buttons());
                // Exactly one trigger must be set, named MainMenu. plus the button, for example
                // MainMenu.Gallery.
                Assert.Equal(new[] { "MainMenu." + button }, Engine.SetTriggers(animator));
                Engine.Run(1f);
                Assert.Equal(button, Boot.Screen);
                // Scan has no back button in the list, so the loop ends on the Scan screen.
                if (back == null) break;
                Boot.Click(back);
                Engine.Run(1f);
                Assert.Equal("MainMenu", Boot.Screen);
            }

            // The older title manager: its state sets the camera's state and the one canvas that takes input.
            TitleScreenManager manager = null;
            Engine.Build(() =>
            {
                var go = new GameObject("Title");
                manager = go.AddComponent<TitleScreenManager>();
                manager.CameraAnimator = go.AddComponent<Animator>();
                manager.CanvasMainMenu = new GameObject("Main").AddComponent<GraphicRaycaster>();
                manager.CanvasScanMenu = new GameObject("Scan").AddComponent<GraphicRaycaster>();
                manager.CanvasSettings = new GameObject("Settings").AddComponent<GraphicRaycaster>();
                manager.CanvasFacebook = new GameObject("Facebook").AddComponent<GraphicRaycaster>();
            });
            // SettingsMenu must set the camera's StateScreen integer to 3 and enable only the
            // settings canvas among those checked.
            manager.CurrentState = TitleScreenManager.ScreenStates.SettingsMenu;
            Assert.Equal(3, manager.CameraAnimator.GetInteger("StateScreen"));
            Assert.True(manager.CanvasSettings.enabled && !manager.CanvasMainMenu.enabled && !manager.CanvasScanMenu.enabled);
            manager.LoadGameScene();
            // The older manager's LoadGameScene ends up setting MainMenu.Play on the
            // ScreenManager's animator.
            Assert.True(Engine.IsTriggerSet(animator, "MainMenu.Play"));
        }
    }
}
