using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace VELVOTO.Tests
{
    using Screens; // before the VELVOTO screens of the same names

    public class J07SettingsTests : IDisposable
    {
        // The sound settings are kept in statics: later tests start with sound on again.
        public void Dispose()
        {
            ATManager.IsSFXEnabled = ATManager.IsMusicEnabled = true;
        }

        [Fact]
        public void SoundTogglesAreSavedAndAppliedCreditsAndLegalOpenInTurnAndCancelGoesBack()
        {
            TestHost.Fresh();
            AudioController.Playing.Clear();
            AudioController.ItemCategories["UI_ButtonOk"] = "SFX";
            Application.OpenedURLs.Clear();
            var animator = MenuHost.Enter(ScriptableObject.CreateInstance<SettingsScreen>(), g =>
            {
                var panel = MenuHost.Child<SettingsMainPanel>(g);
                panel.Set("_sfxToggle", MenuHost.Child<Toggle>(panel.gameObject, "SFX")).Set("_musicToggle", MenuHost.Child<Toggle>(panel.gameObject, "Music"));
                MenuHost.Child<LegalInformationPanel>(g);
                MenuHost.Child<CreditsInformationPanel>(g);
                foreach (Transform t in g.transform) t.gameObject.SetActive(false);
            });
            var main = MenuHost.Panel<SettingsMainPanel>();
            var legal = MenuHost.Panel<LegalInformationPanel>();
            var credits = MenuHost.Panel<CreditsInformationPanel>();
            Assert.True(main.gameObject.activeSelf);
            Assert.True(main.Get<Toggle>("_sfxToggle").isOn && main.Get<Toggle>("_musicToggle").isOn);

            // Music off: saved and its category muted; the button's sound still plays. SFX off: saved, SFX stopped.
            main.OnMusicButton(false);
            Assert.Equal(0, PlayerPrefs.GetInt("Audio_Music_Enabled", 1));
            Assert.Equal(0f, AudioController.CategoryVolumes["Music"]);
            var click = Assert.Single(AudioController.Playing);
            main.OnSFXButton(false);
            Assert.Equal(0, PlayerPrefs.GetInt("Audio_SFX_Enabled", 1));
            Assert.False(click.IsPlaying);
            Assert.Empty(AudioController.Playing);

            // While the credits are open the main panel is locked: Legal is dropped until they close.
            main.OnCreditsButton();
            main.OnLegalButton();
            Assert.True(credits.gameObject.activeSelf);
            Assert.False(legal.gameObject.activeSelf);
            credits.OnCancelButton();
            main.OnLegalButton();
            Assert.False(credits.gameObject.activeSelf);
            Assert.True(legal.gameObject.activeSelf);
            legal.OpenURL();
            Assert.Equal("http://www.breakfast-brand.example/en_US/privacy-policy.html", Assert.Single(Application.OpenedURLs));
            legal.OnCancelButton();
            Assert.False(legal.gameObject.activeSelf);

            main.OnCancelButton();
            Engine.Step();
            Assert.Equal("Out", Engine.AnimatorStateName(animator));
            Assert.False(main.gameObject.activeSelf);
        }
    }
}
