/*
 * Checks the back action at each stage. From gameplay, slow motion eases out first, then the HUD
 * is torn down and the war room comes up with time and mixer pitch back at 1. From the war room,
 * the VR rig is removed and the menu loads through its loading scene in portrait. Back is ignored
 * while a scene is still loading.
 */
using Player;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using Xunit;

namespace VELVOTO.Tests
{
    public class J26BackNavigationTests
    {
        [Fact]
        public void BackLeavesGameplayForTheWarRoomThenTheWarRoomForTheMenuInPortrait()
        {
            LevelScene.Play(new LevelSpec());
            var ui = InGameUIManager.Instance;
            var mixer = Object.FindObjectOfType<GameplayAudioManager>().Get<AudioMixer>("_mixer");
            Assert.True(ui.Get<HG_HUD_MainPanel>("_mainHUDPanel") != null);
            ScreenManager.GoBackSafe();

            // Slow motion eases out first; the teardown and the war room wait for it.
            Engine.Step();
            // One step after back, time is slowed and the screen is still the level.
            Assert.InRange(Time.timeScale, 0.2f, 0.5f);
            Assert.Equal("SpaceMan_Level_01", Boot.Screen);
            Assert.True(Engine.RunUntil(() => Boot.Screen == "WarRoom", 2f));
            Assert.Equal(1f, Time.timeScale);
            // The mixer pitch follows the time scale back to normal.
            Assert.True(mixer.GetFloat("Pitch", out float pitch) && pitch == 1f);
            Assert.True(ui.Get<HG_HUD_MainPanel>("_mainHUDPanel") == null);

            Assert.True(Engine.RunUntil(() => Boot.WarroomAnimator != null && Engine.AnimatorStateName(Boot.WarroomAnimator) == "Warroom.Idle", 10f));

            // From the war room: the VR rig goes, the menu loads through its loading scene in portrait.
            var rig = PersistentCameraManager.Instance.VRCameraRig;
            ScreenManager.GoBackSafe();
            Assert.True(Engine.RunUntil(() => Boot.Screen == "MainMenu", 1f));
            // The cached rig reference reads null once the object is destroyed.
            Assert.True(rig == null);
            Engine.Step();
            Assert.Equal("LoadingMenuScene", SceneManager.GetActiveScene().name);
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "MainMenu", 3f));
            Assert.Null(GameObject.FindWithTag("PersistentCamera"));
            Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
            Assert.True(ScreenManager.Instance != null);
        }

        [Fact]
        public void BackIsIgnoredWhileASceneIsLoading()
        {
            LevelScene.Play(new LevelSpec());
            // An async load is started so that back arrives while it is under way.
            SceneManager.LoadSceneAsync("SpaceMan_Level_01");
            ScreenManager.GoBackSafe();
            Engine.Run(1f);
            Assert.Equal("SpaceMan_Level_01", Boot.Screen);
            Assert.Equal(1f, Time.timeScale);
        }
    }
}
