using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using Xunit;

namespace VELVOTO.Tests
{
    public class J26BackNavigationTests
    {
        Animator _screens;
        GameObject _rig, _hud;
        AudioMixer _mixer = new AudioMixer();

        // The persistent screen manager and camera rig, and a level's managers with its HUD.
        void Boot()
        {
            TestHost.Fresh();
            Engine.SetBuildScenes("Cardboard_CameraRig", "LoadingMenuScene", "MainMenu");
            var meleeFx = Engine.Prefab("MeleeFX", go => { });
            Engine.Build(() =>
            {
                var managers = new GameObject("ScreenManager") { tag = "GameManagers" };
                _screens = managers.AddComponent<Animator>();
                managers.AddComponent<ScreenManager>().Set("_animator", _screens);
                Object.DontDestroyOnLoad(managers);

                var camera = new GameObject("PersistentCamera") { tag = "PersistentCamera" };
                camera.AddComponent<PersistentCameraManager>();
                _rig = new GameObject("CameraRig");
                _rig.transform.SetParent(camera.transform);
                var fade = new GameObject("Fade");
                fade.transform.SetParent(camera.transform);
                fade.AddComponent<MeshRenderer>();
                fade.AddComponent<RiftFade>();

                var level = new GameObject("Level");
                level.AddComponent<GameplayAudioManager>().Set("_mixer", _mixer);
                level.AddComponent<TonemappingManager>();
                level.AddComponent<TimeController>().sloMoFactorCurve =
                    new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0.25f));
                level.AddComponent<VRTargetingManager>().Set("_vrInputModule", level.AddComponent<AudioListener>());
                level.AddComponent<GameplayManager>();
                level.AddComponent<InGameUIManager>().Set("_slomoFXGO", new GameObject("SlowMo"));
                _hud = new GameObject("HUD");
                _hud.SetActive(false);

                var player = new GameObject("Player").AddComponent<IronManController>();
                player.Set("_meleeSFXPrefab", meleeFx).Set("PunchSFXLookup", new GameObject("Fx"))
                    .Set("_superPowerButton", new GameObject("Super"))
                    .Set("_superPowerButtonIcon", new GameObject("Icon").AddComponent<UnityEngine.UI.Image>());
            });
            // What the rig and the level's start have set up by now.
            PersistentCameraManager.Instance.VRCameraRig = _rig;
            InGameUIManager.Instance.Set("_mainHUDPanel", _hud.AddComponent<HG_HUD_MainPanel>());
            Engine.Step();
        }

        [Fact]
        public void BackLeavesGameplayForTheWarRoomThenTheWarRoomForTheMenuInPortrait()
        {
            Boot();
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            ScreenManager.Instance.LevelScreenType = ELevelScreenType.Gameplay;
            ScreenManager.GoBackSafe();

            // Slow motion eases out first; the teardown and the war room wait for it.
            Engine.Step();
            Assert.InRange(Time.timeScale, 0.2f, 0.5f);
            Assert.False(Engine.IsTriggerSet(_screens, "WarRoom"));
            Assert.True(_hud != null);
            Assert.True(Engine.RunUntil(() => Engine.IsTriggerSet(_screens, "WarRoom"), 2f));
            Assert.Equal(1f, Time.timeScale);
            Assert.True(_mixer.GetFloat("Pitch", out float pitch) && pitch == 1f);
            Assert.True(_hud == null);

            // From the war room: the VR rig goes, the menu loads through its loading scene in portrait.
            ScreenManager.Instance.LevelScreenType = ELevelScreenType.WarRoom;
            ScreenManager.GoBackSafe();
            Assert.True(Engine.RunUntil(() => Engine.IsTriggerSet(_screens, "MainMenu"), 1f));
            Assert.True(_rig == null);
            Engine.Step();
            Assert.Equal("LoadingMenuScene", SceneManager.GetActiveScene().name);
            Assert.True(Engine.RunUntil(() => GameObject.FindWithTag("PersistentCamera") == null, 3f));
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
            Assert.True(ScreenManager.Instance != null);
        }

        [Fact]
        public void BackIsIgnoredWhileASceneIsLoading()
        {
            Boot();
            ScreenManager.Instance.LevelScreenType = ELevelScreenType.WarRoom;
            SceneManager.LoadSceneAsync("MainMenu");
            ScreenManager.GoBackSafe();
            Engine.Run(1f);
            Assert.False(Engine.IsTriggerSet(_screens, "MainMenu"));
            Assert.True(_rig != null);
        }
    }
}
