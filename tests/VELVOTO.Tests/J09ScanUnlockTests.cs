using System.Linq;
using Player;
using Prime31;
using TorbeDor.UISystem;
using UnityEngine;
using UnityEngine.UI;
using VELVOTO.UI;
using Vuforia;
using Xunit;

namespace VELVOTO.Tests
{
    public class J09ScanUnlockTests
    {
        [Fact]
        public void CharacterPackScannedFromTheTitleMenusScanUnlocksCharacterBP()
        {
            TestHost.Fresh();
            J27ProgressTests.Launch();
            Boot.Register();
            VuforiaScene.Register("Walmart");
            Engine.LoadScene(Boot.FirstSceneName);
            Assert.True(Engine.RunUntil(() => Boot.Screen == "MainMenu", Boot.IntroTime + 2f));
            Engine.Run(Boot.ClipLength + 0.1f);
            Boot.Click("Scan");
            Engine.Run(1f);
            Assert.Equal("Scan", Boot.Screen);

            // Scan, then yes to the camera notice: the scan UI loads the AR scene over the menu.
            Boot.Click("Scan");
            Boot.Click("Yes");
            var scanUI = Object.FindObjectOfType<ScanUIPanel>();
            Assert.True(Engine.RunUntil(() => !scanUI.Get<GameObject>("_scanMiddle").activeSelf, 2f));
            Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.Mode);

            FlurryAnalytics.events.Clear();
            VuforiaScene.Scan("Walmart");
            Assert.Equal(1, LockedContentManager.IsUnlocked("CharacterBP"));
            Assert.Equal(new[] { "OnUnlock:CharacterBP", "OnScanSuccess:Walmart" },
                FlurryAnalytics.events.Select(e => e.name + ":" + e.parameters.Values.Single()));

            // Back returns to the scan menu, which counts the pack and the starting booster, and drops the AR scene.
            Boot.Click("Back");
            Assert.Contains("Scan", Boot.Buttons());
            Assert.Equal("UNLOCKED CONTENT 2/4", Object.FindObjectOfType<TelmevioMainPanel>().Get<Text>("_unlockedCounterText").text);
            Assert.Null(Object.FindObjectOfType<VuforiaBehaviour>());
        }

        [Fact]
        public void ScanningScreenUnlocksCharacterThenChosenSecretLevelsThenABooster()
        {
            var menu = new ScanningMenu("Walmart", "Oreo");
            MenuScene.Click(menu.Main, "_scanButton");
            MenuScene.Click(menu.Panel<CameraPermissionPanel>(), "_yesButton");
            Assert.True(PlayerProgress.HasCameraPersmission());
            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<VuforiaBehaviour>() != null, 2f));
            Engine.Step();

            // The character pack: unlocked once, then "already unlocked".
            var unlocked = menu.Panel<SecretLevelUnlockedPanel>();
            VuforiaScene.Scan("Walmart");
            Assert.Equal(1, LockedContentManager.IsUnlocked("CharacterBP"));
            Assert.True(unlocked.gameObject.activeSelf);
            MenuScene.Click(unlocked, "_backButton");
            VuforiaScene.Scan("Walmart");
            menu.Confirm<AlreadyUnlockedPanel>("_oKButton");

            // A brand offers the secret levels still locked; a scan while the choice is open is ignored.
            var choice = menu.Panel<SecretLevelUnlockPanel>();
            VuforiaScene.Scan("Oreo");
            Assert.True(choice.gameObject.activeSelf);
            int logged = FlurryAnalytics.events.Count;
            VuforiaScene.Scan("Oreo");
            Assert.Equal(logged, FlurryAnalytics.events.Count);
            MenuScene.Click(choice, "_heroGuyButton");
            Assert.Equal(1, LockedContentManager.IsUnlocked("HeroGuy.SECRET"));
            MenuScene.Click(unlocked, "_backButton");
            VuforiaScene.Scan("Oreo");
            Assert.False(choice.Get<Image>("_hgButtonImage").raycastTarget);
            Assert.True(choice.Get<Image>("_smButtonImage").raycastTarget);
            MenuScene.Click(choice, "_spaceManButton");
            Assert.Equal(1, LockedContentManager.IsUnlocked("SpaceMan.SECRET"));
            MenuScene.Click(unlocked, "_backButton");

            // Both owned: a booster.
            VuforiaScene.Scan("Oreo");
            menu.Confirm<BoosterReceivedPanel>("_oKButton");
            Assert.Equal(2, PlayerProgress.GetBoosterCount());

            // Back leaves the camera: the AR scene is unloaded.
            MenuScene.Click(menu.Panel<VuforiaScanningMainPanel>(), "_backButton");
            Engine.Run(1f);
            Assert.Null(Object.FindObjectOfType<VuforiaBehaviour>());
            Assert.False(menu.Panel<VuforiaScanningMainPanel>().gameObject.activeSelf);
        }
    }

    // The menu scene as it would hold the second UI system: its audio and scan controller, the scanning screen (first of
    // its ScreensManager) with its panels and buttons; and the AR scene for the given products.
    class ScanningMenu
    {
        public ScanningScreen Screen;
        public ScanMainPanel Main;

        public ScanningMenu(params string[] products)
        {
            TestHost.Fresh();
            J27ProgressTests.Launch();
            FlurryAnalytics.events.Clear();
            Engine.SetBuildScenes("MainMenu", "VuforiaScene");
            VuforiaScene.Register(products);
            Engine.RegisterScene("MainMenu", () =>
            {
                new GameObject("Audio").AddComponent<MainMenuAudioManager>().gameObject.AddComponent<VuforiaController>();
                var manager = new GameObject("Screens").AddComponent<ScreensManager>();
                Screen = VuforiaScene.Child(manager.gameObject, "Scanning", true).AddComponent<ScanningScreen>();
                Main = Add<ScanMainPanel>(false, "_scanButton", "_backButton");
                Main.Set("_animator", Main.gameObject.AddComponent<Animator>()).Set("_backButtonCanvasGroupTween", Tween(Main))
                    .Set("_unlockedCounterValueText", Add<Text>(Main)).Set("_boosterCountText", Add<Text>(Main)).Set("_boosterLock", Add<Transform>(Main).gameObject);
                Add<ContentLockedPopupPanel>(true, "_okButton");
                Add<CameraPermissionPanel>(true, "_yesButton", "_noButton");
                var ar = Add<VuforiaScanningMainPanel>(true, "_backButton");
                ar.Set("_scanMiddle", Add<Transform>(ar).gameObject).Set("_loadMainMenu", Add<Transform>(ar).gameObject)
                    .Set("_loadScanning", Add<Transform>(ar).gameObject).Set("_canvasTween", Tween(ar));
                var choice = Add<SecretLevelUnlockPanel>(true, "_heroGuyButton", "_spaceManButton");
                choice.Set("_hgButtonImage", Add<Image>(choice)).Set("_smButtonImage", Add<Image>(choice));
                Add<SecretLevelUnlockedPanel>(true, "_backButton");
                var limit = Add<UI.ScanLimitReachedPanel>(true, "_oKButton");
                limit.Set("_timerText", Add<Text>(limit));
                Add<BoosterReceivedPanel>(true, "_oKButton");
                Add<AlreadyUnlockedPanel>(true, "_oKButton");
                manager.Set("_screens", new BaseScreen[] { Screen });
            });
            Engine.LoadScene("MainMenu");
            Engine.Step();
            Main.Call("ConfirmOpening"); // the event at the end of the panel's show clip
        }

        public T Panel<T>() where T : BasePanel
        {
            return Screen.GetPanel<T>();
        }

        // The result popup is shown; its OK closes it.
        public void Confirm<T>(string button) where T : BasePanel
        {
            Assert.True(Panel<T>().gameObject.activeSelf);
            MenuScene.Click(Panel<T>(), button);
            Assert.False(Panel<T>().gameObject.activeSelf);
        }

        T Add<T>(bool popup, params string[] buttons) where T : BasePanel
        {
            var panel = VuforiaScene.Child(Screen.gameObject, typeof(T).Name, true).AddComponent<T>();
            if (popup) panel.Set("_type", "popup");
            foreach (var b in buttons) panel.Set(b, Add<Button>(panel));
            return panel;
        }

        static T Add<T>(Component parent) where T : Component
        {
            var go = VuforiaScene.Child(parent.gameObject, typeof(T).Name, true);
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        static CanvasGroupTween Tween(Component parent)
        {
            var tween = Add<CanvasGroup>(parent).gameObject.AddComponent<CanvasGroupTween>();
            tween.Duration = 0f;
            return tween;
        }
    }

    // The AR scene as it would hold: the camera and a target per product whose content
    // (with the unlocker) shows while the target is tracked.
    static class VuforiaScene
    {
        public static void Register(params string[] products)
        {
            Engine.RegisterScene("VuforiaScene", () =>
            {
                var camera = new GameObject("ARCamera");
                camera.AddComponent<VuforiaBehaviour>();
                camera.AddComponent<VuforiaAutofocus>();
                foreach (var product in products)
                {
                    var target = new GameObject(product).AddComponent<TrackableBehaviour>();
                    target.TrackableName = product;
                    var content = Child(target.gameObject, "Content", false);
                    content.AddComponent<VuforiaItemUnlocker>().Set("_itemKey", product);
                    target.gameObject.AddComponent<VuforiaCustomTrackableBehaviour>().Set("_content", content);
                }
            });
        }

        // The camera finds the product's target, then loses it.
        public static void Scan(string product)
        {
            var target = Object.FindObjectsOfType<TrackableBehaviour>().Single(t => t.TrackableName == product);
            target.ReportStatus(TrackableBehaviour.Status.TRACKED);
            target.ReportStatus(TrackableBehaviour.Status.NOT_FOUND);
        }

        public static GameObject Child(GameObject parent, string name, bool active)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            go.SetActive(active);
            return go;
        }
    }
}
