using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

namespace VELVOTO.Tests
{
    public class J28AudioTests
    {
        static bool Plays(string id) { return AudioController.Playing.Any(a => a.AudioID == id); }

        [Fact]
        public void SoundsPlayByTheirIdsSettingsMuteTheirCategoriesSlowMotionLowersThePitch()
        {
            TestHost.Fresh();
            ATManager.IsSFXEnabled = true;
            ATManager.IsMusicEnabled = false; // a saved setting
            AudioController.Playing.Clear();
            AudioController.CategoryVolumes.Clear();
            AudioController.Music = null;
            AudioController.ItemCategories.Clear();
            foreach (var id in new[] { "Amb_Level", "UI_ButtonOk", "UI_ButtonBack" })
                AudioController.ItemCategories[id] = "SFX";

            // A level's audio manager, the camera's listener, a button and a toggle with sounds.
            var mixer = new AudioMixer();
            GameplayAudioManager audio = null;
            ButtonSound button = null;
            CustomToggle toggle = null;
            Engine.Build(() =>
            {
                audio = new GameObject("Audio").AddComponent<GameplayAudioManager>().Set("_mixer", mixer);
                audio.PeaceMusicID = "Music_Peace";
                audio.ActionMusicID = "Music_Action";
                audio.AmbientSfxID = "Amb_Level";
                button = new GameObject("Ok").AddComponent<ButtonSound>();
                button.OnClickSound = EStandartSounds.ButtonOk;
                toggle = new GameObject("Sfx").AddComponent<CustomToggle>().Set("_isOn", true);
                toggle.ImageChange = toggle.gameObject.AddComponent<Image>();
                toggle.SoundDisable = EStandartSounds.ButtonBack;
            });
            Engine.Run(0.1f);
            Assert.False(Plays("Music_Peace")); // no listener yet
            Engine.Build(() => new GameObject("Camera").AddComponent<AudioListener>());
            Engine.Run(0.1f);
            Assert.Equal("Music_Peace", AudioController.Music.AudioID);
            Assert.True(Plays("Amb_Level"));
            Assert.Equal(0f, AudioController.CategoryVolumes["Music"]); // applied at wake-up
            audio.OnStartAction();
            Assert.Equal("Music_Action", AudioController.Music.AudioID);
            Assert.False(Plays("Music_Peace"));

            // Clicks play their sounds by id; a sound stops by its enum.
            Engine.Click(button.gameObject);
            Engine.Click(toggle.gameObject);
            Assert.True(Plays("UI_ButtonOk") && Plays("UI_ButtonBack"));
            audio.StopSound(EStandartSounds.ButtonOk);
            Assert.False(Plays("UI_ButtonOk"));
            audio.PlaySound(EStandartSounds.ButtonPlay);
            Assert.True(Plays("UI_ButttonPlay"));

            // Settings: music muted by its category volume, SFX off stops them and plays no more.
            ATManager.IsMusicEnabled = true;
            Assert.Equal(1f, AudioController.CategoryVolumes["Music"]);
            ATManager.IsSFXEnabled = false;
            Assert.False(Plays("Amb_Level") || Plays("UI_ButtonBack"));
            Assert.True(AudioController.Music.IsPlaying);
            Assert.Null(audio.PlaySound(EStandartSounds.ButtonOk));
            Assert.Equal(0, PlayerPrefs.GetInt("Audio_SFX_Enabled"));
            ATManager.IsSFXEnabled = true;

            // Slow motion lowers the mixer pitch with the time scale.
            Time.timeScale = 0.5f;
            audio.UpdateTimeScale();
            Assert.True(mixer.GetFloat("Pitch", out float pitch));
            Assert.Equal(0.625f, pitch, 4);
            Time.timeScale = 1f;
            audio.UpdateTimeScale();
            mixer.GetFloat("Pitch", out pitch);
            Assert.Equal(1f, pitch, 4);
        }
    }
}
