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
            Boot.Register();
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
            Boot.Scan("Walmart");
            Assert.Equal(1, LockedContentManager.IsUnlocked("CharacterBP"));
            Assert.Equal(new[] { "OnUnlock:CharacterBP", "OnScanSuccess:Walmart" },
                FlurryAnalytics.events.Select(e => e.name + ":" + e.parameters.Values.Single()));

            // Back returns to the scan menu, which counts the pack and the starting booster, and drops the AR scene.
            Boot.Click("Back");
            Assert.Contains("Scan", Boot.Buttons());
            Assert.Equal("UNLOCKED CONTENT 2/4", Object.FindObjectOfType<TelmevioMainPanel>().Get<Text>("_unlockedCounterText").text);
            Assert.Null(Object.FindObjectOfType<VuforiaBehaviour>());
        }

        // A new player's second menu (the Player's), at its scanning screen from the title's Scan.
        internal static ScanningScreen ScanningMenu()
        {
            TestHost.Fresh();
            FlurryAnalytics.events.Clear();
            Boot.Register(secondMenu: true);
            Engine.LoadScene(Boot.FirstSceneName);
            Assert.True(Engine.RunUntil(() => Boot.Screen == "MainMenu", Boot.IntroTime + 2f));
            Engine.Run(Boot.ClipLength + 0.1f);
            Boot.Click("Scan");
            Engine.Run(Boot.ClipLength + 0.1f);
            Assert.Equal("Scanning", Boot.Screen);
            return Boot.Menu.Scanning;
        }

        // The result popup is shown; its button closes it.
        internal static void Confirm<T>(string button) where T : BasePanel
        {
            var panel = Boot.Menu.Scanning.GetPanel<T>();
            Assert.True(panel.gameObject.activeSelf);
            panel.Click(button);
            Assert.False(panel.gameObject.activeSelf);
        }

        [Fact]
        public void ScanningScreenUnlocksCharacterThenChosenSecretLevelsThenABooster()
        {
            var menu = ScanningMenu();
            Boot.Click("Scan");
            Boot.Click("Yes");
            Assert.True(PlayerProgress.HasCameraPersmission());
            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<VuforiaBehaviour>() != null, 2f));

            // The character pack: unlocked once, then "already unlocked".
            var unlocked = menu.GetPanel<SecretLevelUnlockedPanel>();
            Boot.Scan("Walmart");
            Assert.Equal(1, LockedContentManager.IsUnlocked("CharacterBP"));
            Assert.True(unlocked.gameObject.activeSelf);
            unlocked.Click("_backButton");
            Boot.Scan("Walmart");
            Confirm<AlreadyUnlockedPanel>("_oKButton");

            // A brand offers the secret levels still locked; a scan while the choice is open is ignored.
            var choice = menu.GetPanel<SecretLevelUnlockPanel>();
            Boot.Scan("Oreo");
            Assert.True(choice.gameObject.activeSelf);
            int logged = FlurryAnalytics.events.Count;
            Boot.Scan("Oreo");
            Assert.Equal(logged, FlurryAnalytics.events.Count);
            choice.Click("_heroGuyButton");
            Assert.Equal(1, LockedContentManager.IsUnlocked("HeroGuy.SECRET"));
            unlocked.Click("_backButton");
            Boot.Scan("Oreo");
            Assert.False(choice.Get<Image>("_hgButtonImage").raycastTarget);
            Assert.True(choice.Get<Image>("_smButtonImage").raycastTarget);
            choice.Click("_spaceManButton");
            Assert.Equal(1, LockedContentManager.IsUnlocked("SpaceMan.SECRET"));
            unlocked.Click("_backButton");

            // Both owned: a booster.
            Boot.Scan("Oreo");
            Confirm<BoosterReceivedPanel>("_oKButton");
            Assert.Equal(2, PlayerProgress.GetBoosterCount());

            // Back leaves the camera: the AR scene is unloaded.
            menu.GetPanel<VuforiaScanningMainPanel>().Click("_backButton");
            Engine.Run(1f);
            Assert.Null(Object.FindObjectOfType<VuforiaBehaviour>());
            Assert.False(menu.GetPanel<VuforiaScanningMainPanel>().gameObject.activeSelf);

            // Back at once, before the AR scene has loaded: it does not load after all.
            Boot.Click("Scan");
            menu.GetPanel<VuforiaScanningMainPanel>().Click("_backButton");
            Engine.Run(2f);
            Assert.Null(Object.FindObjectOfType<VuforiaBehaviour>());
            Assert.False(menu.GetPanel<VuforiaScanningMainPanel>().gameObject.activeSelf);
        }
    }
}
