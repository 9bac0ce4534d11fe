using System;
using System.Collections.Generic;
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace VELVOTO.Tests
{
    public class J18PlayLevelTests
    {
        [Fact]
        public void HeroSpawnsTravelsOnGazeAndClearsCappedWavesAgainstTheTimer()
        {
            var fight = new AreaSpec { ClearingTime = 60f, Waves = new[] { new[] { 0.1f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f, 0.7f } } };
            GameObject wall = null;
            LevelScene.Play(new LevelSpec
            {
                Areas = new[] { new AreaSpec { Waves = null }, fight },
                Content = content => (wall = Boot.Child(content, "Wall", new Vector3(0f, 1f, 10f))).AddComponent<BoxCollider>()
            });
            var points = Boot.Points;
            Assert.Equal("SpaceMan_Level_01", SceneManager.GetActiveScene().name);

            // The character was spawned at the first travel point, the head on its camera parent.
            var hero = PlayerController.Instance;
            Assert.Equal(points[0].transform.position, hero.transform.position);
            Assert.Same(hero.cameraParent, PersistentCameraManager.Instance.transform.parent);
            Assert.False(points[0].gameObject.activeSelf);
            Assert.False(points[2].gameObject.activeSelf);

            // A wall hides the first travel point from the gaze. A plain travel point shows only its own destinations.
            Assert.False(LevelScene.GazeUntil(points[1], () => !points[1].gameObject.activeSelf, 2f));
            wall.SetActive(false);
            LevelScene.Travel(points[1]);
            Assert.Equal(points[1].transform.position, hero.transform.position);
            Assert.Equal("Area1", Engine.AnimatorStateName(Boot.LevelAnimator));
            Assert.True(points[2].gameObject.activeSelf);

            // The combat area: its clearing timer runs, at most six enemies are alive at once.
            LevelScene.Travel(points[2]);
            Assert.Equal("Area2", Engine.AnimatorStateName(Boot.LevelAnimator));
            var timer = GameplayManager.Instance.GameTimer;
            Assert.True(timer.IsRunning);
            Assert.Equal(60f, timer.TotalDuration);
            Boot.Look(points[0]);
            Engine.Run(5f);
            Assert.Equal(6, LevelScene.AliveEnemies());
            var hud = InGameUIManager.Instance.Get<HG_HUD_MainPanel>("_mainHUDPanel");
            Assert.StartsWith("00:5", hud.Get<Text>("_gameText").text);

            // Gazing at them, the hero fights them down; the seventh comes once there is room.
            Assert.True(LevelScene.Fight(2, () => points[3].gameObject.activeSelf, 30f));
            Assert.Equal(0, LevelScene.AliveEnemies());
            Assert.False(timer.IsRunning);
            float spent = GameplayManager.Instance.TotalLevelGameplayTime;
            Assert.InRange(spent, 5f, 30f);
        }

        [Fact]
        public void TheReticleFillsInTheClipLengthTheFirstFillStored()
        {
            LevelScene.Play(new LevelSpec { Areas = new[] { new AreaSpec { Waves = null } } });
            // The HUD's reticle clip: its fill stores its length (0.25 s) on entering, then ends the fill.
            var reticle = InGameUIManager.Instance.Get<HG_HUD_MainPanel>("_mainHUDPanel").Get<Animator>("_reticleAnimator");
            reticle.runtimeAnimatorController = new Engine.AnimatorController("Reticle").AddState("Idle").AddState("Fill", 0.25f)
                .AddTransition(null, "Fill", "Fill").AddTransition("Fill", "Idle", null, 0.25f)
                .AddEvent("Fill", 0.01f, "StoreClipLength").AddEvent("Fill", 0.24f, "OnFillCompleted");
            Func<float> fillSpeed = () => reticle.Get<Dictionary<int, float>>("_floats")[Animator.StringToHash("FillSpeed")];

            // The first fill assumes one second; once it ends, the next plays the stored clip in the travel point's half second.
            LevelScene.Travel(Boot.Points[1]);
            Assert.Equal(0.5f, fillSpeed());
        }

        [Fact]
        public void AnEnemysHUDArrowComesWhenItIsNearAndGoesWhenItIsLeftBehind()
        {
            LevelScene.Play(new LevelSpec { Areas = new[] { new AreaSpec { Waves = new[] { new[] { 0.1f } } } } });
            var canvas = Boot.Child(PersistentCameraManager.Instance.gameObject, "HUDCanvas", Vector3.zero).AddComponent<Canvas>();
            InGameUIManager.Instance.HUDCanvas = canvas;
            Func<int> arrows = () => { int n = 0; foreach (Transform arrow in canvas.transform) n++; return n; };
            var indicators = Boot.Child(PlayerController.Instance.gameObject, "EnemyIndicators", Vector3.zero);
            indicators.AddComponent<Rigidbody>().isKinematic = true;
            indicators.AddComponent<HUDEnemyIndicatorManager>().arrowPrefab = Engine.Prefab("Arrow", arrow => { });
            LevelScene.Travel(Boot.Points[1]);
            Boot.Look(new Vector3(10f, 1.6f, 20f));

            // The henchman (its enemy on the body beneath its collider) comes near: an arrow; left behind alive: none.
            Assert.True(Engine.RunUntil(() => arrows() == 1, 5f));
            indicators.transform.localPosition = new Vector3(0f, 0f, -50f);
            Engine.Run(0.5f);
            Assert.Equal(1, LevelScene.AliveEnemies());
            Assert.Equal(0, arrows());
        }
    }
}
