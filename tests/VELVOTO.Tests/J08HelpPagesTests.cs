using TorbeDor.UISystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace VELVOTO.Tests
{
    using VELVOTO.UI; // before the global panels of the same names

    public class J08HelpPagesTests
    {
        [Fact]
        public void FromSettingsHelpPagesOpenPageThroughAndBackReturns()
        {
            TestHost.Fresh();
            var scene = new MenuScene();
            var settingsMain = scene.Settings.GetPanel<SettingsMainPanel>();
            var helpMain = scene.Help.GetPanel<HelpMainPanel>();

            // Intro, main menu, settings, then help from the settings' help button.
            Engine.Run(1.1f);
            MenuScene.Click(scene.MainMenu.GetPanel<TitlePanel>(), "_settingsButton");
            Assert.True(settingsMain.gameObject.activeInHierarchy);
            MenuScene.Click(settingsMain, "_helpButton");
            Assert.False(scene.Settings.gameObject.activeSelf);
            Assert.Equal(ScreenState.Active, scene.Help.State);
            Assert.True(helpMain.gameObject.activeSelf);

            // Each page opens from the hub and its back hides only that page.
            var pages = new BasePanel[] { scene.Help.GetPanel<UsingVRViewerPanel>(), scene.Help.GetPanel<BestExperiencePanel>(),
                scene.Help.GetPanel<MotionSicknessPanel>(), scene.Help.GetPanel<ScanningPanel>() };
            string[] hub = { "_usingVirtualRealityViewerButton", "_bestExperienceButton", "_motionSicknessButton", "_scanningButton" };
            for (int i = 0; i < pages.Length; i++)
            {
                Assert.False(pages[i].gameObject.activeSelf);
                MenuScene.Click(helpMain, hub[i]);
                Assert.True(pages[i].gameObject.activeSelf);
                if (pages[i] is ScanningPanel)
                {
                    // Next shows the products over the scanning page; their back returns to it.
                    var products = scene.Help.GetPanel<ScanParticipatingProductsPanel>();
                    MenuScene.Click(pages[i], "_nextButton");
                    Assert.True(products.gameObject.activeSelf);
                    MenuScene.Click(products, "_backButton");
                    Assert.False(products.gameObject.activeSelf);
                    Assert.True(pages[i].gameObject.activeSelf);
                }
                MenuScene.Click(pages[i], "_backButton");
                Assert.False(pages[i].gameObject.activeSelf);
            }

            // How to play pages through, next and previous shown only where they lead; a new open starts at page 0.
            var howToPlay = scene.Help.GetPanel<HowToPlayPanel>();
            var sub = howToPlay.Get<CanvasGroupTween[]>("_subPanels");
            void AssertPage(int page, bool next, bool previous)
            {
                for (int i = 0; i < sub.Length; i++)
                    Assert.Equal(i == page ? 1f : 0f, sub[i].gameObject.activeSelf ? sub[i].GetComponent<CanvasGroup>().alpha : 0f);
                Assert.Equal(next, howToPlay.Get<Button>("_nextButton").gameObject.activeSelf);
                Assert.Equal(previous, howToPlay.Get<Button>("_previousButton").gameObject.activeSelf);
            }
            MenuScene.Click(helpMain, "_howToPlayButton");
            AssertPage(0, next: true, previous: false);
            MenuScene.Click(howToPlay, "_nextButton");
            AssertPage(1, next: true, previous: true);
            MenuScene.Click(howToPlay, "_nextButton");
            AssertPage(2, next: false, previous: true);
            MenuScene.Click(howToPlay, "_previousButton");
            AssertPage(1, next: true, previous: true);
            MenuScene.Click(howToPlay, "_backButton");
            Assert.False(howToPlay.gameObject.activeSelf);
            MenuScene.Click(helpMain, "_howToPlayButton");
            AssertPage(0, next: true, previous: false);
            MenuScene.Click(howToPlay, "_backButton");

            // Back on the hub raises "back": help closes and settings open again; their back leads to the main menu.
            MenuScene.Click(helpMain, "_backButton");
            Assert.False(scene.Help.gameObject.activeSelf);
            Assert.Equal(ScreenState.Active, scene.Settings.State);
            Assert.True(settingsMain.gameObject.activeSelf);
            MenuScene.Click(settingsMain, "_backButton");
            Assert.False(settingsMain.GoingForHelp);
            Assert.False(scene.Settings.gameObject.activeSelf);
            Assert.Equal(ScreenState.Active, scene.MainMenu.State);
        }
    }

    // The menu scene as it would hold the second UI system: the content group with the legal line, and the
    // ScreensManager with the intro, main-menu, settings and help screens, their panels and buttons.
    class MenuScene
    {
        public GameObject LegalLine;
        public IntroScreen Intro;
        public MainMenuScreen MainMenu;
        public SettingsScreen Settings;
        public HelpScreen Help;

        public MenuScene()
        {
            Engine.Build(() =>
            {
                LegalLine = Child(new GameObject("[Content]"), "LegalLine");
                LegalLine.AddComponent<LegalLineHelper>();
                var manager = new GameObject("Screens").AddComponent<ScreensManager>();

                Intro = Child(manager.gameObject, "Intro").AddComponent<IntroScreen>();
                Panel<IntroMainPanel>(Intro, false);

                MainMenu = Child(manager.gameObject, "MainMenu").AddComponent<MainMenuScreen>();
                var title = Panel<TitlePanel>(MainMenu, false, "_settingsButton");
                title.Set("_version", Child(title.gameObject, "Version").AddComponent<Text>());
                Panel<GameplayModeChoicePanel>(MainMenu, true);
                Panel<HealthAndSafetyWarningPanel>(MainMenu, true);
                Panel<VRViewerInstructionalVideoPanel>(MainMenu, true);
                Panel<RateAppPopup>(MainMenu, true, "_rateButton", "_laterButton");
                Panel<NonVRModePopupPanel>(MainMenu, true);
                Panel<LoadingScreenPanel>(MainMenu, true);

                Settings = Child(manager.gameObject, "Settings").AddComponent<SettingsScreen>();
                Panel<SettingsMainPanel>(Settings, false, "_helpButton", "_backButton");
                Panel<LegalInformationPanel>(Settings, true, "_backButton");
                Panel<CreditsInformationPanel>(Settings, true, "_backButton");

                Help = Child(manager.gameObject, "Help").AddComponent<HelpScreen>();
                Panel<HelpMainPanel>(Help, false, "_usingVirtualRealityViewerButton", "_bestExperienceButton",
                    "_motionSicknessButton", "_howToPlayButton", "_scanningButton", "_backButton");
                Panel<UsingVRViewerPanel>(Help, true, "_backButton");
                Panel<MotionSicknessPanel>(Help, true, "_backButton");
                Panel<BestExperiencePanel>(Help, true, "_backButton");
                Panel<ScanningPanel>(Help, true, "_nextButton", "_backButton");
                Panel<ScanParticipatingProductsPanel>(Help, true, "_backButton");
                var howToPlay = Panel<HowToPlayPanel>(Help, true, "_nextButton", "_previousButton", "_backButton");
                var pages = Child(howToPlay.gameObject, "Pages");
                var tweens = new CanvasGroupTween[3];
                for (int i = 0; i < tweens.Length; i++)
                {
                    var page = Child(pages, "Page" + i);
                    page.AddComponent<CanvasGroup>();
                    tweens[i] = page.AddComponent<CanvasGroupTween>();
                    tweens[i].Duration = 0f;
                }
                howToPlay.Set("_subpanelsParent", pages).Set("_subPanels", tweens);

                manager.Set("_screens", new BaseScreen[] { Intro, MainMenu, Settings, Help });
                manager.Set("_routes", new[] { Route("intro", MainMenu), Route("settings", Settings), Route("help", Help) });
            });
        }

        public static void Click(BasePanel panel, string button)
        {
            Engine.Click(panel.Get<Button>(button).gameObject);
        }

        static ScreensManager.ScreenRoute Route(string trigger, BaseScreen screen)
        {
            return new ScreensManager.ScreenRoute { trigger = trigger, screen = screen };
        }

        // A popup is opened by its screen's code, not with the screen.
        static T Panel<T>(BaseScreen screen, bool popup, params string[] buttons) where T : BasePanel
        {
            var panel = Child(screen.gameObject, typeof(T).Name).AddComponent<T>();
            if (popup) panel.Set("_type", "popup");
            foreach (var b in buttons) panel.Set(b, Child(panel.gameObject, b).AddComponent<Button>());
            return panel;
        }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }
    }
}
