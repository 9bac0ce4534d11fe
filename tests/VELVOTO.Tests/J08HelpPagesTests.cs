using System.Reflection;
using TorbeDor.UISystem;
using UnityEngine;
using UnityEngine.UI;
using VELVOTO.UI;
using Xunit;

namespace VELVOTO.Tests
{
    public class J08HelpPagesTests
    {
        [Fact]
        public void HelpPagesOpenPageThroughAndBackLeavesTheScreen()
        {
            Engine.Reset();
            GameObject legalLine = null, introGo = null, helpGo = null;
            HelpMainPanel helpMain = null;
            HowToPlayPanel howToPlay = null;
            CanvasGroup[] pages = new CanvasGroup[3];
            BasePanel[] popups = null;
            Engine.Build(() =>
            {
                // The menu scene: the content group with the legal line, and the screens.
                legalLine = Child(new GameObject("[Content]"), "LegalLine");
                legalLine.AddComponent<LegalLineHelper>();
                var manager = new GameObject("Screens").AddComponent<ScreensManager>();

                introGo = Child(manager.gameObject, "Intro");
                Child(introGo, "IntroMain").AddComponent<IntroMainPanel>();
                var intro = introGo.AddComponent<IntroScreen>();

                helpGo = Child(manager.gameObject, "Help");
                helpMain = Child(helpGo, "HelpMain").AddComponent<HelpMainPanel>();
                foreach (var b in new[] { "_usingVirtualRealityViewerButton", "_bestExperienceButton",
                    "_motionSicknessButton", "_howToPlayButton", "_scanningButton", "_backButton" })
                    Set(helpMain, b, Button(helpMain.gameObject, b));
                popups = new BasePanel[] {
                    Popup<UsingVRViewerPanel>("_backButton"), Popup<BestExperiencePanel>("_backButton"),
                    Popup<MotionSicknessPanel>("_backButton"), Popup<ScanningPanel>("_nextButton", "_backButton"),
                    Popup<ScanParticipatingProductsPanel>("_backButton"),
                    howToPlay = Popup<HowToPlayPanel>("_nextButton", "_previousButton", "_backButton") };
                var parent = Child(howToPlay.gameObject, "Pages");
                var tweens = new CanvasGroupTween[pages.Length];
                for (int i = 0; i < pages.Length; i++)
                {
                    pages[i] = Child(parent, "Page" + i).AddComponent<CanvasGroup>();
                    tweens[i] = pages[i].gameObject.AddComponent<CanvasGroupTween>();
                    tweens[i].Duration = 0f;
                }
                Set(howToPlay, "_subpanelsParent", parent);
                Set(howToPlay, "_subPanels", tweens);
                var help = helpGo.AddComponent<HelpScreen>();

                Set(manager, "_screens", new BaseScreen[] { intro, help });
                Set(manager, "_routes", new[] { new ScreensManager.ScreenRoute { trigger = "intro", screen = help } });
            });

            T Popup<T>(params string[] buttons) where T : BasePanel
            {
                var panel = Child(helpGo, typeof(T).Name).AddComponent<T>();
                Set(panel, "_type", "popup"); // opened by the screen, not with it
                foreach (var b in buttons) Set(panel, b, Button(panel.gameObject, b));
                return panel;
            }
            GameObject Btn(BasePanel panel, string field) { return ((Button)Get(panel, field)).gameObject; }

            // Intro first, legal line hidden; after a second the intro moves on to help.
            Engine.Step();
            Assert.True(introGo.activeSelf);
            Assert.False(legalLine.activeSelf);
            Engine.Run(1.1f);
            Assert.False(introGo.activeSelf);
            Assert.True(legalLine.activeSelf);
            Assert.Equal(ScreenState.Active, helpGo.GetComponent<HelpScreen>().State);
            Assert.True(helpMain.gameObject.activeSelf);
            Assert.All(popups, p => Assert.False(p.gameObject.activeSelf));

            // Each simple page opens from the hub and its back hides only that page.
            string[] hubButtons = { "_usingVirtualRealityViewerButton", "_bestExperienceButton", "_motionSicknessButton" };
            for (int i = 0; i < hubButtons.Length; i++)
            {
                Engine.Click(Btn(helpMain, hubButtons[i]));
                Assert.True(popups[i].gameObject.activeSelf);
                Engine.Click(Btn(popups[i], "_backButton"));
                Assert.False(popups[i].gameObject.activeSelf);
                Assert.True(helpMain.gameObject.activeSelf);
            }

            // Scanning: next shows the products over it; backing out goes products, then scanning.
            BasePanel scanning = popups[3], products = popups[4];
            Engine.Click(Btn(helpMain, "_scanningButton"));
            Engine.Click(Btn(scanning, "_nextButton"));
            Assert.True(products.gameObject.activeSelf && scanning.gameObject.activeSelf);
            Engine.Click(Btn(products, "_backButton"));
            Assert.False(products.gameObject.activeSelf);
            Assert.True(scanning.gameObject.activeSelf);
            Engine.Click(Btn(scanning, "_backButton"));
            Assert.False(scanning.gameObject.activeSelf);

            // How to play pages through with next and previous shown only where they lead.
            Engine.Click(Btn(helpMain, "_howToPlayButton"));
            Assert.True(howToPlay.gameObject.activeSelf);
            AssertPage(0, next: true, previous: false);
            Engine.Click(Btn(howToPlay, "_nextButton"));
            AssertPage(1, next: true, previous: true);
            Engine.Click(Btn(howToPlay, "_nextButton"));
            AssertPage(2, next: false, previous: true);
            Engine.Click(Btn(howToPlay, "_previousButton"));
            AssertPage(1, next: true, previous: true);
            Engine.Click(Btn(howToPlay, "_backButton"));
            Assert.False(howToPlay.gameObject.activeSelf);
            Engine.Click(Btn(helpMain, "_howToPlayButton"));
            AssertPage(0, next: true, previous: false);
            Engine.Click(Btn(howToPlay, "_backButton"));

            void AssertPage(int page, bool next, bool previous)
            {
                for (int i = 0; i < pages.Length; i++)
                    Assert.Equal(i == page ? 1f : 0f, pages[i].gameObject.activeSelf ? pages[i].alpha : 0f);
                Assert.Equal(next, Btn(howToPlay, "_nextButton").activeSelf);
                Assert.Equal(previous, Btn(howToPlay, "_previousButton").activeSelf);
            }

            // Back on the hub raises "back": help closes and the screen before it opens again.
            Engine.Click(Btn(helpMain, "_backButton"));
            Assert.False(helpGo.activeSelf);
            Assert.False(helpMain.gameObject.activeSelf);
            Assert.True(introGo.activeSelf);
            Assert.Equal(ScreenState.Active, introGo.GetComponent<IntroScreen>().State);
        }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        static Button Button(GameObject parent, string name)
        {
            return Child(parent, name).AddComponent<Button>();
        }

        static FieldInfo Field(object target, string name)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            return null;
        }

        static void Set(object target, string name, object value) { Field(target, name).SetValue(target, value); }
        static object Get(object target, string name) { return Field(target, name).GetValue(target); }
    }
}
