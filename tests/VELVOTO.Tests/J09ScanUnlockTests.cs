using System.Linq;
using Prime31;
using Screens;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Xunit;

namespace VELVOTO.Tests
{
    public class J09ScanUnlockTests
    {
        [Fact]
        public void CharacterPackScannedFromTheScanMenuUnlocksCharacterBP()
        {
            TestHost.Fresh();
            J27ProgressTests.Launch();
            FlurryAnalytics.events.Clear();
            Animator screens = null;
            Engine.SetBuildScenes("MainMenu", "VuforiaScene");
            VuforiaScene.Register("Walmart");
            // The menu scene: its audio, the panels container and the screen flow with the scan menu's state.
            Engine.RegisterScene("MainMenu", () =>
            {
                new GameObject("Audio").AddComponent<MainMenuAudioManager>();
                var container = new GameObject("Panels") { tag = "PanelsContainer" };
                VuforiaScene.Child(container, "Normal", true);
                var panels = Engine.Prefab("ScanPanels", group =>
                {
                    var notice = VuforiaScene.Child(group, "CameraNotice", false).AddComponent<CameraNoticePanel>();
                    var main = VuforiaScene.Child(group, "Main", true);
                    main.AddComponent<TelmevioMainPanel>().Set("_cameraNotice", notice)
                        .Set("_unlockedCounterText", VuforiaScene.Child(main, "Counter", true).AddComponent<Text>())
                        .Set("_boosterCountText", VuforiaScene.Child(main, "Boosters", true).AddComponent<Text>())
                        .Set("_boosterLock", VuforiaScene.Child(main, "BoosterLock", true));
                    var scan = VuforiaScene.Child(group, "ScanUI", false);
                    scan.AddComponent<ScanUIPanel>().Set("_scanMiddle", VuforiaScene.Child(scan, "Middle", true))
                        .Set("_loadMainMenu", VuforiaScene.Child(scan, "LoadMenu", true)).Set("_loadScanning", VuforiaScene.Child(scan, "LoadScan", true));
                });
                var screen = ScriptableObject.CreateInstance<TelmevioScreen>().Set("_panelGroupPrefab", panels).Set("_levelName", "MainMenu");
                var flow = new GameObject("ScreenManager");
                flow.AddComponent<ScreenHelper>();
                screens = flow.AddComponent<Animator>();
                screens.runtimeAnimatorController = new Engine.AnimatorController("Screens").AddState("MainMenu").AddState("Scan", screen)
                    .AddTransition("MainMenu", "Scan", "MainMenu.Scan").AddTransition("Scan", "MainMenu", "Previous");
                flow.AddComponent<ScreenManager>().Set("_animator", screens);
            });
            Engine.LoadScene("MainMenu");
            Engine.Step();

            ScreenManager.Instance.TriggerTransitionWithName("MainMenu.Scan");
            Engine.Step();
            var container = GameObject.FindWithTag("PanelsContainer");
            var mainPanel = container.GetComponentInChildren<TelmevioMainPanel>(true);
            var scanUI = container.GetComponentInChildren<ScanUIPanel>(true);
            Assert.True(mainPanel.gameObject.activeInHierarchy);

            // Scan, then yes to the camera notice: the scan UI loads the AR scene over the menu.
            mainPanel.OnScanButton();
            container.GetComponentInChildren<CameraNoticePanel>(true).OnYesButton();
            Assert.False(mainPanel.gameObject.activeSelf);
            Assert.True(Engine.RunUntil(() => !scanUI.Get<GameObject>("_scanMiddle").activeSelf, 2f));
            Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.Mode);

            VuforiaScene.Scan("Walmart");
            Assert.Equal(1, LockedContentManager.IsUnlocked("CharacterBP"));
            Assert.Equal(new[] { "OnUnlock:CharacterBP", "OnScanSuccess:Walmart" },
                FlurryAnalytics.events.Select(e => e.name + ":" + e.parameters.Values.Single()));

            // Back returns to the scan menu and drops the AR scene.
            scanUI.OnBackButton();
            Assert.True(mainPanel.gameObject.activeSelf);
            Assert.Null(Object.FindObjectOfType<VuforiaController>());
        }
    }

    // The AR scene as it would hold: the camera, the scan controller and a target per product whose content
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
                new GameObject("VuforiaController").AddComponent<VuforiaController>();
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
