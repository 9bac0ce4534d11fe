/*
 * Opens Settings from the title and checks that the Music and SFX toggles write 0 to their
 * PlayerPrefs keys and take effect at once. It checks that open credits lock the settings panel,
 * that Privacy on the legal panel opens one URL, and that Cancel returns to MainMenu. Shown
 * reports whether any object of the given type exists.
 */
using System;
using Player;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace VELVOTO.Tests
{
    public class J07SettingsTests
    {
        static bool Shown<T>() where T : Object
        {
            return Object.FindObjectOfType<T>() != null;
        }

        [Fact]
        public void SoundTogglesAreSavedAndAppliedCreditsAndLegalOpenInTurnAndCancelGoesBack()
        {
            TestHost.Fresh();
            TestHost.TitleMenu();
            Boot.Click("Settings");
            Engine.Run(1f);
            Assert.Equal("Settings", Boot.Screen);
            AudioController.Playing.Clear();
            // The button sound is put in the SFX category, so turning SFX off must stop it.
            AudioController.ItemCategories["UI_ButtonOk"] = "SFX";
            Application.OpenedURLs.Clear();

            // Music off: saved and its category muted; the button's sound still plays. SFX off: saved, SFX stopped.
            Boot.Click("Music");
            Assert.Equal(0, PlayerPrefs.GetInt("Audio_Music_Enabled", 1));
            Assert.Equal(0f, AudioController.CategoryVolumes["Music"]);
            // The Music button's own click still plays because only the music category was muted.
            var click = Assert.Single(AudioController.Playing);
            Boot.Click("SFX");
            Assert.Equal(0, PlayerPrefs.GetInt("Audio_SFX_Enabled", 1));
            Assert.False(click.IsPlaying);
            Assert.Empty(AudioController.Playing);

            // While the credits are open the main panel is locked: Legal is dropped until they close.
            Boot.Click("Credits");
            // This click is dropped because the credits are open.
            Boot.Click("Legal");
            Assert.True(Shown<CreditsInformationPanel>());
            Assert.False(Shown<LegalInformationPanel>());
            Boot.Click("Cancel");
            Boot.Click("Legal");
            Assert.False(Shown<CreditsInformationPanel>());
            Assert.True(Shown<LegalInformationPanel>());
            Boot.Click("Privacy");
            // Privacy opens exactly one URL.
            Assert.Equal("http://www.breakfast-brand.example/en_US/privacy-policy.html", Assert.Single(Application.OpenedURLs));
            Boot.Click("Cancel");
            Assert.False(Shown<LegalInformationPanel>());

            Boot.Click("Cancel");
            Engine.Run(1f);
            Assert.Equal("MainMenu", Boot.Screen);
            Assert.False(Shown<SettingsMainPanel>());
        }
    }
}
