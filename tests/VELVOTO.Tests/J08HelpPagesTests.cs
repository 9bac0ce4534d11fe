/*
 * Drives the help screens of the second menu scene and the shared screen and panel logic. The
 * first test goes from the title to settings to help, then opens each hub page and closes it with
 * its back button. It pages through How to play, checking which sub panel and which arrows show,
 * then returns to settings and the main menu. The second test builds a BaseScreen with an animated
 * panel before a plain one. It checks that the Intro, Active and Outro states follow the clip
 * events and that the group's open and close events fire once.
 */
using Player;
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
            Engine.Build(Boot.SecondMenuScene);
            var scene = Boot.Menu;
            var settingsMain = scene.Settings.GetPanel<SettingsMainPanel>();
            var helpMain = scene.Help.GetPanel<HelpMainPanel>();

            // Intro, main menu (once its title has played in), settings, then help from the settings' help button.
            Engine.Run(1.1f + Boot.ClipLength);
            scene.MainMenu.GetPanel<TitlePanel>().Click("_settingsButton");
            // activeInHierarchy also checks the parents, since the settings screen itself is just
            // opening.
            Assert.True(settingsMain.gameObject.activeInHierarchy);
            // Waits for the settings panel's clip so that its help button responds.
            Engine.Run(Boot.ClipLength + 0.1f);
            settingsMain.Click("_helpButton");
            // Going to help hides the settings screen entirely instead of keeping it under help.
            Assert.False(scene.Settings.gameObject.activeSelf);
            Assert.Equal(ScreenState.Active, scene.Help.State);
            Assert.True(helpMain.gameObject.activeSelf);

            // Each page opens from the hub and its back hides only that page.
            var pages = new BasePanel[] { scene.Help.GetPanel<UsingVRViewerPanel>(), scene.Help.GetPanel<BestExperiencePanel>(),
                scene.Help.GetPanel<MotionSicknessPanel>(), scene.Help.GetPanel<ScanningPanel>() };
            string[] hub = { "_usingVirtualRealityViewerButton", "_bestExperienceButton", "_motionSicknessButton", "_scanningButton" };
            for (int i = 0; i < pages.Length; i++)
            {
                // Each page starts hidden, so it is the hub click that shows it.
                Assert.False(pages[i].gameObject.activeSelf);
                helpMain.Click(hub[i]);
                Assert.True(pages[i].gameObject.activeSelf);
                if (pages[i] is ScanningPanel)
                {
                    // Next shows the products over the scanning page; their back returns to it.
                    var products = scene.Help.GetPanel<ScanParticipatingProductsPanel>();
                    // Next shows the products panel while the scanning page stays active.
                    pages[i].Click("_nextButton");
                    Assert.True(products.gameObject.activeSelf);
                    products.Click("_backButton");
                    Assert.False(products.gameObject.activeSelf);
                    Assert.True(pages[i].gameObject.activeSelf);
                }
                // Back hides only this page, so the loop can open the next one from the hub.
                pages[i].Click("_backButton");
                Assert.False(pages[i].gameObject.activeSelf);
            }

            // How to play pages through, next and previous shown only where they lead; a new open starts at page 0.
            var howToPlay = scene.Help.GetPanel<HowToPlayPanel>();
            var sub = howToPlay.Get<CanvasGroupTween[]>("_subPanels");
            void AssertPage(int page, bool next, bool previous)
            {
                for (int i = 0; i < sub.Length; i++)
                    Assert.Equal(i == page ? 1f : 0f, sub[i].gameObject.activeSelf ? sub[i].GetComponent<CanvasGroup>().alpha : 0f);
                // Next shows only where a later page exists, and previous only where an earlier
                // one exists.
                Assert.Equal(next, howToPlay.Get<Button>("_nextButton").gameObject.activeSelf);
                Assert.Equal(previous, howToPlay.Get<Button>("_previousButton").gameObject.activeSelf);
            }
            helpMain.Click("_howToPlayButton");
            AssertPage(0, next: true, previous: false);
            howToPlay.Click("_nextButton");
            AssertPage(1, next: true, previous: true);
            howToPlay.Click("_nextButton");
            // Page 2 is the last, so next is hidden.
            AssertPage(2, next: false, previous: true);
            howToPlay.Click("_previousButton");
            AssertPage(1, next: true, previous: true);
            howToPlay.Click("_backButton");
            Assert.False(howToPlay.gameObject.activeSelf);
            // Reopening starts again at page 0, though the panel was closed on page 1.
            helpMain.Click("_howToPlayButton");
            AssertPage(0, next: true, previous: false);
            howToPlay.Click("_backButton");

            // Back on the hub raises "back": help closes and settings open again; their back leads to the main menu.
            helpMain.Click("_backButton");
            Assert.False(scene.Help.gameObject.activeSelf);
            Assert.Equal(ScreenState.Active, scene.Settings.State);
            Assert.True(settingsMain.gameObject.activeSelf);
            settingsMain.Click("_backButton");
            // After back from settings, GoingForHelp reads false.
            Assert.False(settingsMain.GoingForHelp);
            Assert.False(scene.Settings.gameObject.activeSelf);
            // The main menu becomes Active only once its opening clip has played.
            Engine.Run(Boot.ClipLength + 0.1f);
            Assert.Equal(ScreenState.Active, scene.MainMenu.State);
        }

        // A screen whose animated panel comes before a plain one is active once both have opened, and inactive once both
        // have closed; each reported once.
        [Fact]
        public void ScreenWithAnAnimatedPanelBeforeAPlainOneWaitsForItsClip()
        {
            TestHost.Fresh();
            BaseScreen screen = null;
            Engine.Build(() =>
            {
                screen = new GameObject("Screen").AddComponent<BaseScreen>();
                var animated = new GameObject("Animated").AddComponent<BasePanel>();
                animated.transform.SetParent(screen.transform, false);
                // The animation goes from Hidden to Activate on the Activate trigger, firing
                // ConfirmOpening at 0.5 seconds, then to Shown. From Shown the Deactivate trigger
                // leads to Deactivate, firing ConfirmClosing, then back to Hidden.
                animated.gameObject.AddComponent<Animator>().runtimeAnimatorController = new Engine.AnimatorController("Panel").AddState("Hidden").AddState("Shown")
                    .AddState("Activate", 0.5f).AddEvent("Activate", 0.5f, "ConfirmOpening").AddState("Deactivate", 0.5f).AddEvent("Deactivate", 0.5f, "ConfirmClosing")
                    .AddTransition("Hidden", "Activate", "Activate").AddTransition("Activate", "Shown", exitTime: 0.5f)
                    .AddTransition("Shown", "Deactivate", "Deactivate").AddTransition("Deactivate", "Hidden", exitTime: 0.5f);
                // The plain panel has no Animator and comes second under the screen.
                new GameObject("Plain").AddComponent<BasePanel>().transform.SetParent(screen.transform, false);
            });
            int opened = 0, closed = 0;
            // The PanelsGroup is already present right after AddComponent<BaseScreen>, before Init
            // runs.
            screen.GetComponent<PanelsGroup>().OnPanelsOpened += () => opened++;
            screen.GetComponent<PanelsGroup>().OnPanelsClosed += () => closed++;
            screen.Init();
            screen.Open();
            // The state is still Intro right after Open, because the animated panel has not yet
            // reached ConfirmOpening.
            Assert.Equal(ScreenState.Intro, screen.State);
            Engine.Run(1f);
            // Within a second the 0.5 second opening event has fired, so the screen is Active.
            Assert.Equal(ScreenState.Active, screen.State);
            screen.Close();
            Assert.Equal(ScreenState.Outro, screen.State);
            Engine.Run(1f);
            // Closing ends with the screen's own object deactivated, not just its panels.
            Assert.False(screen.gameObject.activeSelf);
            // Each event fires once even though two panels opened and closed.
            Assert.Equal((1, 1), (opened, closed));
        }
    }
}
