using Player;
using System;
using System.Linq;
using Navigation.Waypoints;
using UnityEngine;
using Xunit;

namespace VELVOTO.Tests
{
	public class J22BossTests
	{
		// Fights the boss by gaze: its melee target while that shows, its body otherwise. To finish it in melee, the
		// hero holds fire at its last 300 points while it can be shot (ranged stage) and looks aside. What the boss throws
		// leaves its hand on its throw clip's event.
		static bool Beat(BossEnemy boss, bool finishInMelee)
		{
			var animator = boss.GetComponent<Animator>();
			Func<int> thrown = () => UnityEngine.Object.FindObjectsOfType<ThrowableBase>().Count(t => t.transform.parent == null);
			int before = thrown();
			return Engine.RunUntil(() =>
			{
				if (before >= 0 && thrown() > before)
				{
					var clip = animator.GetCurrentAnimatorStateInfo(0);
					Assert.True(Engine.AnimatorStateName(animator) == "Throw" && clip.normalizedTime >= 0.8f);
					before = -1;
				}
				bool hold = finishInMelee && boss.GetHealthPoints <= 300 && boss.Collider.enabled;
				Boot.Look(hold ? boss.transform.position + new Vector3(8f, 1.6f, 0f) : boss.MeleeInteractable.IsActive ? boss.MeleeInteractable.transform.position : boss.ShootingTarget.position);
				return boss.IsDead;
			}, 120f);
		}

		[Theory]
		[InlineData("HeroGuy_BossFight_01", Character.HeroGuy, "WallpaperCA")]
		[InlineData("SpaceMan_BossFight_01", Character.SpaceMan, "WallpaperIM")]
		[InlineData("Cougar_BossFight_01", Character.Cougar, null)]
		public void TheBeatenBossFleesBetweenPhasesDiesInTheLastAndItsDefeatUnlocksTheTrophy(string level, Character character, string wallpaper)
		{
			// HeroGuy fights Bossanova, SpaceMan the SpaceMan boss, Cougar the HeroGuy boss.
			var health = character == Character.HeroGuy ? Constants.Gameplay.BossanovaHealth : character == Character.SpaceMan ? Constants.Gameplay.SpaceManHealth : Constants.Gameplay.HeroGuyHealth;
			LevelScene.Play(level);
			var manager = GameplayManager.Instance;
			for (int phase = 0; phase < 2; phase++)
			{
				LevelScene.Travel(Boot.Points[phase + 1]);
				BossEnemy boss = null;
				Assert.True(Engine.RunUntil(() => (boss = UnityEngine.Object.FindObjectOfType<BossEnemy>()) != null, 3f));
				Assert.Equal(health[(int)boss.bossPhase], boss.GetHealthPoints);
				Assert.Equal(phase == 1, boss.IsInFinalPhase);
				Assert.True(Beat(boss, phase == 0));
				// A boss level gives no meter for its kill.
				Assert.Equal(0, manager.SuperMeterPoints);
				Boot.Look(Boot.Points[phase + 1].transform.position + new Vector3(10f, 1.6f, 0f));
				if (phase == 0)
				{
					// Beaten in melee before its last phase, the boss jumps back, taunts, runs off to its retreat and leaves.
					Vector3 last = boss.transform.position;
					bool jumped = false;
					Assert.True(Engine.RunUntil(() =>
					{
						if (boss) { last = boss.transform.position; jumped |= boss.GetComponent<HenchmenAnimationController>().IsJumping; }
						return !boss && Boot.Points[2].gameObject.activeSelf;
					}, 30f));
					Assert.True(jumped);
					Assert.InRange(Vector3.Distance(last, Boot.Points[1].transform.position + new Vector3(0f, 0f, 14f)), 0f, 0.5f);
				}
			}
			// The last kill may land in slow motion: time comes back to normal for the outro.
			Assert.True(Engine.RunUntil(() => Engine.AnimatorStateName(Boot.LevelAnimator) == "Outro", 5f));
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(1, LockedContentManager.IsUnlocked("BOSS." + character));
			Assert.Equal(wallpaper != null, manager.ShowBossDefeatedCongratsWindow);
			if (wallpaper != null) Assert.Equal(1, LockedContentManager.IsUnlocked(wallpaper));
		}
	}
}
