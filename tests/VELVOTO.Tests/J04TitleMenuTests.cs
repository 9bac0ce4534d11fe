using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace VELVOTO.Tests
{
    public class J04TitleMenuTests
    {
        [Fact]
        public void TitleButtonsSetTheirTriggersAndPlayOpensModeChoiceOnceIntroHasUnlocked()
        {
            TestHost.Fresh();
            var animator = MenuHost.MainMenu();
            var title = MenuHost.Panel<TitlePanel>();
            var modeChoice = MenuHost.Panel<PlayModeChoosingPanel>();

            Assert.True(title.gameObject.activeSelf);
            Assert.Equal("Version: 1.0", title.Get<Text>("_version").text);
            Assert.True(Engine.IsTriggerSet(title.Get<Animator>("_panelAnimator"), "Intro"));

            // Locked while the intro clip plays: the click is dropped.
            title.OnPlayButton();
            Assert.False(modeChoice.gameObject.activeSelf);
            title.OnIntroAnimationFinished();
            title.OnPlayButton();
            Assert.True(modeChoice.gameObject.activeSelf);
            modeChoice.OnCancelButton();
            Assert.False(modeChoice.gameObject.activeSelf);

            // Each button sets its trigger; the panel then stays locked, so a second click is dropped, until the
            // screen is left (the panel hides) and entered again.
            var buttons = new (System.Action click, string trigger)[] { (title.OnScanButton, "MainMenu.Scan"),
                (title.OnSettingsButton, "MainMenu.Settings"), (title.OnGalleryButton, "MainMenu.Gallery") };
            foreach (var (click, trigger) in buttons)
            {
                click();
                title.OnPlayButton();
                Assert.Equal(new[] { trigger }, Engine.SetTriggers(animator));
                Assert.False(modeChoice.gameObject.activeSelf);
                animator.ResetTrigger(trigger);
                animator.SetTrigger("Previous");
                Engine.Step();
                animator.SetTrigger("Screen");
                Engine.Step();
            }

            // The older title manager: its state sets the camera's state and the one canvas that takes input.
            TitleScreenManager manager = null;
            Engine.Build(() =>
            {
                manager = new GameObject("Title").AddComponent<TitleScreenManager>();
                manager.CameraAnimator = manager.gameObject.AddComponent<Animator>();
                manager.CanvasMainMenu = MenuHost.Child<GraphicRaycaster>(manager.gameObject);
                manager.CanvasScanMenu = MenuHost.Child<GraphicRaycaster>(manager.gameObject);
                manager.CanvasSettings = MenuHost.Child<GraphicRaycaster>(manager.gameObject);
                manager.CanvasFacebook = MenuHost.Child<GraphicRaycaster>(manager.gameObject);
            });
            manager.CurrentState = TitleScreenManager.ScreenStates.SettingsMenu;
            Assert.Equal(3, manager.CameraAnimator.GetInteger("StateScreen"));
            Assert.True(manager.CanvasSettings.enabled && !manager.CanvasMainMenu.enabled && !manager.CanvasScanMenu.enabled);
            manager.LoadGameScene();
            Assert.True(Engine.IsTriggerSet(animator, "MainMenu.Play"));
        }
    }
}
