using System.Linq;
using Player;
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
            var spec = new LevelSpec();
            LevelScene.Prepare(spec);
            AudioController.Playing.Clear();
            AudioController.CategoryVolumes.Clear();
            AudioController.ItemCategories.Clear();
            foreach (var id in new[] { "Amb_Level", "UI_ButtonOk", "UI_ButtonBack" })
                AudioController.ItemCategories[id] = "SFX";
            ATManager.IsSFXEnabled = true;
            ATManager.IsMusicEnabled = false; // a saved setting

            // The level's audio manager: peace music (muted by its category) and the ambient loop, then action music in the area.
            LevelScene.Enter(spec.Name);
            var audio = Object.FindObjectOfType<GameplayAudioManager>();
            Assert.Equal("Music_Peace", AudioController.Music.AudioID);
            Assert.True(Plays("Amb_Level"));
            Assert.Equal(0f, AudioController.CategoryVolumes["Music"]);
            LevelScene.Travel(Boot.Points[1]);
            Assert.True(Engine.RunUntil(() => AudioController.Music.AudioID == "Music_Action", 2f));

            // A button and a toggle with sounds: clicks play their sounds by id; a sound stops by its enum.
            ButtonSound button = null;
            CustomToggle toggle = null;
            Engine.Build(() =>
            {
                button = new GameObject("Ok").AddComponent<ButtonSound>();
                button.OnClickSound = EStandartSounds.ButtonOk;
                toggle = new GameObject("Sfx").AddComponent<CustomToggle>().Set("_isOn", true);
                toggle.ImageChange = toggle.gameObject.AddComponent<Image>();
                toggle.SoundDisable = EStandartSounds.ButtonBack;
            });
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

            // Slow motion (the warp out of the level on back) lowers the mixer pitch with the time scale, frame by frame.
            var mixer = audio.Get<AudioMixer>("_mixer");
            int slowFrames = 0;
            ScreenManager.GoBackSafe();
            Assert.True(Engine.RunUntil(() =>
            {
                if (Time.timeScale < 1f && mixer.GetFloat("Pitch", out float pitch))
                {
                    Assert.Equal(1f - (1f - Time.timeScale) * 0.75f, pitch, 4);
                    slowFrames++;
                }
                return Boot.Screen == "WarRoom";
            }, 3f));
            Assert.True(slowFrames > 5);
        }
    }
}
