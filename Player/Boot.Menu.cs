// The host's part (stand-in for the Unity player's scene and animator-controller loading, and for the phone's camera),
// not the game: what the menu scene holds for the second menu and what the AR scene holds, from what the game's code
// looks up; and the camera pointed at a product.
using System;
using System.Linq;
using TorbeDor.UISystem;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

namespace Player
{
    using VELVOTO;
    using VELVOTO.UI; // before the global panels of the same names

    // The second menu's screens, as the menu scene last built them.
    public sealed class MenuScreens
    {
        public IntroScreen Intro;
        public MainMenuScreen MainMenu;
        public SettingsScreen Settings;
        public HelpScreen Help;
        public ScanningScreen Scanning;
        public GalleryScreen Gallery;
        public FacebookScreen Facebook;
    }

    public static partial class Boot
    {
        public static bool SecondMenu;
        public static MenuScreens Menu;

        // With the second menu, the screen manager's intro and main-menu states are title screens: they only load the
        // menu scene, whose ScreensManager runs the menu (no Screens panels).
        static Screens.BaseScreen MenuLoader()
        {
            return ScriptableObject.CreateInstance<Screens.TitleScreen>().Set("_levelName", MenuScene);
        }

        // The menu scene with the second menu: the content group (legal line, the menu's audio manager and scan
        // controller) and the ScreensManager with its screens (the first opens at start), their panels and buttons.
        public static void SecondMenuScene()
        {
            var content = new GameObject(Constants.Scene.ContentGroupName);
            Child<LegalLineHelper>(content, "LegalLine");
            content.AddComponent<MainMenuAudioManager>();
            content.AddComponent<VuforiaController>();
            var manager = new GameObject("Screens").AddComponent<ScreensManager>();
            var m = Menu = new MenuScreens();

            m.Intro = Child<IntroScreen>(manager.gameObject, "Intro");
            ScreenPanel<IntroMainPanel>(m.Intro, false);

            m.MainMenu = Child<MainMenuScreen>(manager.gameObject, "MainMenu");
            var title = ScreenPanel<TitlePanel>(m.MainMenu, false, "_playButton", "_scanButton", "_galleryButton", "_settingsButton", "_facebookButton");
            title.Set("_version", Child<Text>(title.gameObject, "Version")).Set("_animator", Animated(title));
            ScreenPanel<GameplayModeChoicePanel>(m.MainMenu, true, "_vRButton", "_nonVRButton", "_backButton");
            ScreenPanel<HealthAndSafetyWarningPanel>(m.MainMenu, true, "_continueButton");
            var video = ScreenPanel<VRViewerInstructionalVideoPanel>(m.MainMenu, true);
            video.Set("_progressBarFill", Child<Image>(video.gameObject, "ProgressBar"));
            ScreenPanel<RateAppPopup>(m.MainMenu, true, "_rateButton", "_laterButton");
            ScreenPanel<NonVRModePopupPanel>(m.MainMenu, true, "_yesButton", "_noButton");
            ScreenPanel<LoadingScreenPanel>(m.MainMenu, true);

            m.Settings = Child<SettingsScreen>(manager.gameObject, "Settings");
            var settings = ScreenPanel<SettingsMainPanel>(m.Settings, false, "_legalButton", "_creditsButton", "_helpButton", "_backButton");
            settings.Set("_sFXToggle", Child<Toggle>(settings.gameObject, "SFX")).Set("_musicToggle", Child<Toggle>(settings.gameObject, "Music"));
            foreach (var toggle in settings.GetComponentsInChildren<Toggle>()) toggle.isOn = true;
            ScreenPanel<LegalInformationPanel>(m.Settings, true, "_backButton");
            ScreenPanel<CreditsInformationPanel>(m.Settings, true, "_backButton");

            m.Help = Child<HelpScreen>(manager.gameObject, "Help");
            ScreenPanel<HelpMainPanel>(m.Help, false, "_usingVirtualRealityViewerButton", "_bestExperienceButton",
                "_motionSicknessButton", "_howToPlayButton", "_scanningButton", "_backButton");
            ScreenPanel<UsingVRViewerPanel>(m.Help, true, "_backButton");
            ScreenPanel<MotionSicknessPanel>(m.Help, true, "_backButton");
            ScreenPanel<BestExperiencePanel>(m.Help, true, "_backButton");
            ScreenPanel<ScanningPanel>(m.Help, true, "_nextButton", "_backButton");
            ScreenPanel<ScanParticipatingProductsPanel>(m.Help, true, "_backButton");
            var howToPlay = ScreenPanel<HowToPlayPanel>(m.Help, true, "_nextButton", "_previousButton", "_backButton");
            var pages = Child<Transform>(howToPlay.gameObject, "Pages").gameObject;
            howToPlay.Set("_subpanelsParent", pages).Set("_subPanels", Enumerable.Range(0, 3).Select(i => Tween(pages, "Page" + i)).ToArray());

            m.Scanning = Child<ScanningScreen>(manager.gameObject, "Scanning");
            var scan = ScreenPanel<ScanMainPanel>(m.Scanning, false, "_scanButton", "_backButton");
            var s = scan.gameObject;
            scan.Set("_animator", Animated(scan)).Set("_backButtonCanvasGroupTween", Tween(s, "BackFade")).Set("_unlockedCounterValueText", Child<Text>(s, "UnlockedCounter"))
                .Set("_boosterCountText", Child<Text>(s, "BoosterCount")).Set("_boosterLock", Child<Transform>(s, "BoosterLock").gameObject);
            ScreenPanel<ContentLockedPopupPanel>(m.Scanning, true, "_okButton");
            ScreenPanel<CameraPermissionPanel>(m.Scanning, true, "_yesButton", "_noButton");
            var ar = ScreenPanel<VuforiaScanningMainPanel>(m.Scanning, true, "_backButton");
            var a = ar.gameObject;
            ar.Set("_scanMiddle", Child<Transform>(a, "ScanMiddle").gameObject).Set("_loadMainMenu", Child<Transform>(a, "LoadMainMenu").gameObject)
                .Set("_loadScanning", Child<Transform>(a, "LoadScanning").gameObject).Set("_canvasTween", Tween(a, "Cover"));
            var choice = ScreenPanel<SecretLevelUnlockPanel>(m.Scanning, true, "_heroGuyButton", "_spaceManButton");
            choice.Set("_hgButtonImage", Child<Image>(choice.gameObject, "HeroGuyImage")).Set("_smButtonImage", Child<Image>(choice.gameObject, "SpaceManImage"));
            ScreenPanel<SecretLevelUnlockedPanel>(m.Scanning, true, "_backButton");
            var limit = ScreenPanel<ScanLimitReachedPanel>(m.Scanning, true, "_oKButton");
            limit.Set("_timerText", Child<Text>(limit.gameObject, "Timer"));
            ScreenPanel<BoosterReceivedPanel>(m.Scanning, true, "_oKButton");
            ScreenPanel<AlreadyUnlockedPanel>(m.Scanning, true, "_oKButton");

            m.Gallery = Child<GalleryScreen>(manager.gameObject, "Gallery");
            Wallpapers(ScreenPanel<GalleryMainPanel>(m.Gallery, false, "_backButton"), "SelectedWallpaper");
            ScreenPanel<WallpaperLockedPanel>(m.Gallery, true, "_oKButton");
            ScreenPanel<SaveWallpaperPanel>(m.Gallery, true, "_yesButton", "_noButton");
            ScreenPanel<SavedPromptPanel>(m.Gallery, true, "_oKButton");

            m.Facebook = Child<FacebookScreen>(manager.gameObject, "Facebook");
            ScreenPanel<FBConnectivityPromptPanel>(m.Facebook, false, "_yesButton", "_noButton");

            manager.Set("_screens", new BaseScreen[] { m.Intro, m.MainMenu, m.Settings, m.Help, m.Scanning, m.Gallery, m.Facebook })
                .Set("_routes", new[] { Route("intro", m.MainMenu), Route("settings", m.Settings), Route("help", m.Help), Route("scanning", m.Scanning),
                    Route("gallery", m.Gallery), Route("facebook", m.Facebook) });
        }

        static ScreensManager.ScreenRoute Route(string trigger, BaseScreen screen)
        {
            return new ScreensManager.ScreenRoute { trigger = trigger, screen = screen };
        }

        // A panel of a screen; a popup is opened by its screen's code, not with the screen. Each button field
        // ("_nameButton") holds a child button named Name.
        static T ScreenPanel<T>(BaseScreen screen, bool popup, params string[] buttons) where T : BasePanel
        {
            var panel = Child<T>(screen.gameObject, typeof(T).Name);
            if (popup) panel.Set("_type", "popup");
            foreach (var b in buttons) panel.Set(b, Child<Button>(panel.gameObject, char.ToUpper(b[1]) + b.Substring(2, b.Length - 8)));
            return panel;
        }

        static CanvasGroupTween Tween(GameObject parent, string name)
        {
            var tween = Child<CanvasGroup>(parent, name).gameObject.AddComponent<CanvasGroupTween>();
            tween.Duration = 0f;
            return tween;
        }

        // An animated panel's clips (the title's and the scan menu's): the intro and the show end by confirming the
        // opening, the hide by confirming the closing and hiding the panel.
        static Animator Animated(BasePanel panel)
        {
            var animator = panel.gameObject.AddComponent<Animator>();
            animator.runtimeAnimatorController = new Engine.AnimatorController("MenuPanel").AddState("Hidden").AddState("Shown")
                .AddState("Intro", ClipLength).AddEvent("Intro", ClipLength, "ConfirmIntroOpening")
                .AddState("Activate", ClipLength).AddEvent("Activate", ClipLength, "ConfirmOpening")
                .AddState("Deactivate", ClipLength).AddEvent("Deactivate", ClipLength, "ConfirmClosing").AddEvent("Deactivate", ClipLength, "Disable")
                .AddTransition("Hidden", "Intro", "Intro").AddTransition("Hidden", "Activate", "Activate")
                .AddTransition("Intro", "Shown", "Activate", ClipLength).AddTransition("Activate", "Shown", exitTime: ClipLength)
                .AddTransition("Shown", "Deactivate", "Deactivate").AddTransition("Deactivate", "Hidden", exitTime: ClipLength);
            return animator;
        }

        // The second menu's screen shown, then each popup shown over it; null when that menu is not up.
        static string MenuScreen
        {
            get
            {
                var screen = UnityEngine.Object.FindObjectsOfType<BaseScreen>().Where(x => x.State != ScreenState.Inactive).OrderBy(x => x.State).FirstOrDefault();
                if (screen == null) return null;
                var popups = screen.GetComponentsInChildren<BasePanel>().Where(p => p.PanelType == "popup").Select(p => p.name);
                return string.Join(" > ", new[] { screen.name }.Concat(popups));
            }
        }

        // The AR scene: its camera looks for a product; its image targets hold a target per product (a key gets one the
        // first time the camera is pointed at it), whose content, shown while the target is tracked, unlocks that key.
        public static void ARScene()
        {
            new GameObject("ARCamera").AddComponent<VuforiaBehaviour>().gameObject.AddComponent<VuforiaAutofocus>();
            new GameObject("ImageTargets");
        }

        // The phone pointed at the product, then away: the AR camera tracks its target, then loses it. False when no AR
        // camera is up.
        public static bool Scan(string product)
        {
            var targets = GameObject.Find("ImageTargets");
            if (targets == null) return false;
            var target = targets.GetComponentsInChildren<TrackableBehaviour>().FirstOrDefault(t => t.TrackableName == product);
            if (target == null)
            {
                Engine.Build(() =>
                {
                    target = Child<TrackableBehaviour>(targets, product);
                    target.TrackableName = product;
                    var content = new GameObject("Content");
                    content.SetActive(false);
                    content.transform.SetParent(target.transform, false);
                    content.AddComponent<VuforiaItemUnlocker>().Set("_itemKey", product);
                    target.gameObject.AddComponent<VuforiaCustomTrackableBehaviour>().Set("_content", content);
                });
                Engine.Step(); // its Start registers it with the target
            }
            target.ReportStatus(TrackableBehaviour.Status.TRACKED);
            target.ReportStatus(TrackableBehaviour.Status.NOT_FOUND);
            return true;
        }
    }
}
