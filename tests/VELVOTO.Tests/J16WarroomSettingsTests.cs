/*
 * Opens the war room settings and turns both sound toggles off. It checks that each choice is
 * saved to PlayerPrefs and applied to ATManager and AudioController. It then waits past the
 * collapse time for the panel to close and its button to reset.
 */
using Player;
using UnityEngine;
using Xunit;
using static VELVOTO.Tests.WarroomScene;
using static Player.Boot;

namespace VELVOTO.Tests
{
    public class J16WarroomSettingsTests
    {
        [Fact]
        public void SettingsShowSavesSoundChoicesAndHideOnGazeTimeout()
        {
            Enter();
            Assert.True(SfxToggle.isOn && MusicToggle.isOn);
            Assert.False(SfxToggle.gameObject.activeSelf);

            Engine.Click(SettingsButton.gameObject);
            Assert.True(SfxToggle.gameObject.activeSelf && MusicToggle.gameObject.activeSelf);

            Engine.Click(SfxToggle.gameObject);
            Engine.Click(MusicToggle.gameObject);
            // With a default of 1, reading 0 shows the value was actually written.
            Assert.Equal(0, PlayerPrefs.GetInt("Audio_SFX_Enabled", 1));
            Assert.Equal(0, PlayerPrefs.GetInt("Audio_Music_Enabled", 1));
            Assert.False(ATManager.IsSFXEnabled);
            Assert.Equal(0f, AudioController.CategoryVolumes["Music"]);

            // Left alone for the collapse time, the panel closes and the settings button resets.
            Engine.Run(5.5f);
            Assert.False(SettingsButton.isOn);
            Assert.False(SfxToggle.gameObject.activeSelf || MusicToggle.gameObject.activeSelf);
        }
    }
}
