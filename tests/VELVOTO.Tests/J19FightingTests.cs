/*
 * Plays short fights in levels built from a LevelSpec and checks combat driven by the hero's gaze.
 * TwoHenchmen rebuilds the first wave's spawn points so one henchman stands far off and one near,
 * which lets the theory check ranged and melee attacks and super meter points for each hero. The
 * facts cover a killed enemy whose kinematic body must not move, a grenadier's stun that blocks
 * attacks, a large henchman's slow motion, and a shot barrel whose explosion kills a wave.
 */
using Player;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace VELVOTO.Tests
{
	public class J19FightingTests
	{
		// One wave of two henchmen: the first spawns far ahead to the left, the second two metres ahead.
		static LevelSpec TwoHenchmen(Character character)
		{
			return new LevelSpec
			{
				Name = LevelScene.FirstLevel(character), Character = character,
				Areas = new[] { new AreaSpec { Waves = new[] { new[] { 0.1f, 0.2f } } } },
				Content = content =>
				{
					var area = content.transform.Find("Area1");
					var wave = area.GetComponent<ActionArea>().Waves[0];
					// The new Far transform becomes index 0, and the wave's original spawn point
					// becomes index 1.
					wave._spawnTransforms = new[] { Boot.Child(area.gameObject, "Far", new Vector3(-6f, 0f, 6f)).transform, wave._spawnTransforms[0] };
					// Far faces the same way as the original spawn point.
					wave._spawnTransforms[0].rotation = wave._spawnTransforms[1].rotation;
					// The second lookup entry is pointed at index 1, the original spawn point near
					// the hero.
					wave._lut[1].transformID = 1;
				}
			};
		}

		[Theory]
		[InlineData(Character.HeroGuy, "Throw")]
		[InlineData(Character.SpaceMan, "Shoot")]
		[InlineData(Character.Cougar, "Shoot")]
		public void EachHeroHitsTheFarEnemyFromAfarPunchesTheNearOneAndEachKillFillsTheMeter(Character character, string ranged)
		{
			LevelScene.Play(TwoHenchmen(character));
			LevelScene.Travel(Boot.Points[1]);
			var heroAnimator = PlayerController.Instance.GetComponent<Animator>();
			var states = new List<string>();
			EnemyBase[] enemies = null;
			Assert.True(Engine.RunUntil(() => (enemies = Object.FindObjectsOfType<EnemyBase>()).Length == 2, 3f));
			// The henchman with the larger z is the far one.
			var far = enemies[0].transform.position.z > enemies[1].transform.position.z ? enemies[0] : enemies[1];
			var near = far == enemies[0] ? enemies[1] : enemies[0];

			// Recording the hero's animator state on each poll shows which attack it used.
			Assert.True(LevelScene.GazeUntil(far.Collider, () => { states.Add(Engine.AnimatorStateName(heroAnimator)); return far.IsDead; }, 3f));
			Assert.Contains(ranged, states);
			Assert.DoesNotContain("Punch", states);
			// One kill adds 5 meter points; after the second kill the meter reads 10.
			Assert.Equal(5, GameplayManager.Instance.SuperMeterPoints);
			// The kill's bonus time (1.5 s with no meter segment filled) holds the clearing timer.
			Assert.True(GameplayManager.Instance.BonustTimer.IsRunning);
			Assert.Equal(1.5f, GameplayManager.Instance.BonustTimer.TotalDuration);
			Assert.False(GameplayManager.Instance.GameTimer.IsRunning);

			states.Clear();
			Assert.True(LevelScene.GazeUntil(near.Collider, () => { states.Add(Engine.AnimatorStateName(heroAnimator)); return near.IsDead; }, 5f));
			Assert.Contains("Punch", states);
			Assert.Equal(10, GameplayManager.Instance.SuperMeterPoints);
			// With the wave cleared, the next travel point shows.
			Assert.True(Engine.RunUntil(() => Boot.Points[2].gameObject.activeSelf, 5f));
		}

		[Fact]
		public void AKilledHenchmanWithAKinematicBodyStaysWhereItFell()
		{
			LevelScene.Play(new LevelSpec
			{
				Areas = new[] { new AreaSpec { Waves = new[] { new[] { 0.1f } }, Enemy = () => Engine.Prefab("Henchman", go =>
				{
					var body = go.AddComponent<Rigidbody>();
					body.isKinematic = true;
					// The kinematic body is handed to the enemy as its character body, which is
					// the case this test checks.
					Boot.Enemy<MobileMeleeEnemy>(go)._characterRigitBody = body;
				}) } }
			});
			LevelScene.Travel(Boot.Points[1]);
			EnemyBase enemy = null;
			Assert.True(Engine.RunUntil(() => (enemy = Object.FindObjectOfType<EnemyBase>()) != null, 3f));
			Assert.True(LevelScene.GazeUntil(enemy.Collider, () => enemy.IsDead, 5f));
			// The position right after death must be the same two seconds later.
			Vector3 fell = enemy.controlledBody.transform.position;
			Engine.Run(2f);
			Assert.Equal(fell, enemy.controlledBody.transform.position);
		}

		[Fact]
		public void AGrenadeStunsTheHeroWhoCannotAttackUntilTheStunWearsOff()
		{
			LevelScene.Play(new LevelSpec
			{
				Name = "Cougar_Level_01", Character = Character.Cougar,
				Areas = new[] { new AreaSpec { Waves = new[] { new[] { 0.1f } }, Enemy = Boot.Grenadier } },
				Content = content =>
				{
					var area = content.transform.Find("Area1");
					area.Find("Spawn").localPosition = new Vector3(0f, 0f, 9f);
					var position = Boot.Child(area.gameObject, "ShootingPosition", new Vector3(0f, 0f, 7f)).AddComponent<ShootingPosition>();
					position.boundsSize = new Vector3(1f, 1f, 1f);
					// The wave's first shooting position becomes this 1 m box at local z 7, two
					// metres short of the spawn at z 9.
					area.GetComponent<ActionArea>().Waves[0]._shootingPositions[0] = position;
				}
			});
			var hero = PlayerController.Instance;
			LevelScene.Travel(Boot.Points[1]);
			// Looking away means no gaze reaches the grenadier while the test waits for the stun.
			Boot.Look(new Vector3(10f, 1.6f, 20f));
			EnemyBase grenadier = null;
			Assert.True(Engine.RunUntil(() => (grenadier = Object.FindObjectOfType<EnemyBase>()) != null && hero.isStunned, 10f));
			Assert.InRange(grenadier.transform.position.z, 26.5f, 27.5f);
			Assert.Equal("Stunned", Engine.AnimatorStateName(hero.GetComponent<Animator>()));

			// Gazing at the grenadier does nothing while the stun lasts; once it wears off the hero strikes.
			Assert.False(LevelScene.GazeUntil(grenadier.Collider, () => grenadier.IsDead, 1.5f));
			// The hero is still stunned after 1.5 s of gazing; the next 2 s of gazing must bring
			// the kill.
			Assert.True(hero.isStunned);
			Assert.True(LevelScene.GazeUntil(grenadier.Collider, () => grenadier.IsDead, 2f));
			Assert.False(hero.isStunned);
		}

		[Fact]
		public void ALargeHenchmanFightsInSlowMotionUntilItsMeleeTargetIsPunchedThriceThenTimeComesBack()
		{
			LevelScene.Play(new LevelSpec { Name = LevelScene.FirstLevel(Character.HeroGuy), Character = Character.HeroGuy, Areas = new[] { new AreaSpec { Waves = new[] { new[] { 0.1f } }, Enemy = Boot.Boss<LargeHenchmenEnemy>() } } });
			LevelScene.Travel(Boot.Points[1]);
			LargeHenchmenEnemy big = null;
			Assert.True(Engine.RunUntil(() => (big = Object.FindObjectOfType<LargeHenchmenEnemy>()) != null, 3f));
			Assert.Equal(300, big.GetHealthPoints);

			// Each wind-up of its punch slows time down gradually (a gazed melee target starts it back up from the slowest).
			float previous = 1f;
			bool slowingDown = false;
			Assert.True(Engine.RunUntil(() =>
			{
				// Counts only drops of more than 0.01 between polls that stay above 0.3, so a fall
				// straight to 0.3 or below does not count as slowing down.
				slowingDown |= Time.timeScale < previous - 0.01f && Time.timeScale > 0.3f;
				previous = Time.timeScale;
				// Aims at the melee target while it is active, and otherwise at the shooting
				// target.
				Boot.Look(big.MeleeInteractable.IsActive ? big.MeleeInteractable.transform.position : big.ShootingTarget.position);
				return big.IsDead;
			}, 30f));
			Assert.True(slowingDown);
			Boot.Look(new Vector3(10f, 1.6f, 20f));
			Engine.Run(3f);
			// Three seconds after the kill, with the gaze turned away, time runs at normal speed
			// again.
			Assert.Equal(1f, Time.timeScale);
		}

		[Fact]
		public void AShotBarrelExplodesKillingTheEnemiesAroundItAndGoesAway()
		{
			ExplodableInteractable barrel = null;
			LevelScene.Play(new LevelSpec
			{
				Areas = new[] { new AreaSpec { Waves = new[] { new[] { 0.1f, 0.2f } } } },
				Content = content =>
				{
					var go = Boot.Child(content, "Barrel", new Vector3(2f, 0.5f, 25f));
					// The Interactables layer and the collider make the barrel a gaze target.
					go.layer = Boot.Interactables;
					go.AddComponent<SphereCollider>();
					barrel = go.AddComponent<ExplodableInteractable>();
					barrel.Epicenter = go.transform;
					barrel.Set("_explosion", Boot.Child(go, "Explosion", Vector3.zero).AddComponent<Explosion>());
					// Set returns its target, which allows chaining; the explosion radius is 4 m.
					barrel.Set("_mesh", Boot.Child(go, "Mesh", Vector3.zero)).Set("_explosionRadius", 4f);
				}
			});
			LevelScene.Travel(Boot.Points[1]);
			Boot.Look(Boot.Points[0]);
			Assert.True(Engine.RunUntil(() => LevelScene.AliveEnemies() == 2, 3f));
			var heroAnimator = PlayerController.Instance.GetComponent<Animator>();
			var states = new List<string>();
			Assert.True(LevelScene.GazeUntil(barrel, () => { states.Add(Engine.AnimatorStateName(heroAnimator)); return LevelScene.AliveEnemies() == 0; }, 3f));
			Assert.Contains("Shoot", states);
			// Both kills count toward the meter, 5 each, as in the theory.
			Assert.Equal(10, GameplayManager.Instance.SuperMeterPoints);
			// Unity's boolean test on an object turns false once the object is destroyed, so this
			// waits for the barrel to be removed.
			Assert.True(Engine.RunUntil(() => !barrel, 3f));
		}
	}
}
