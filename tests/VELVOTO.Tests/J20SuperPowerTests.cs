/*
 * Plays levels through the test harness and checks the hero's super meter. Booster kills fill it,
 * a full meter shows the power button, gazing at that button starts targeting or the power, and
 * using the power empties the meter and hides the button. Further tests cover Cougar's volley
 * reaching a far marked enemy in slow motion, HeroGuy's window with and without a pick, a secret
 * level that gives no points, and the meter draining after a pause in kills. Each test builds its
 * level from a LevelSpec, travels to the first point, then polls conditions under time limits.
 */
using Player;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace VELVOTO.Tests
{
	public class J20SuperPowerTests
	{
		/// <summary>
		/// Runs once for each hero, since each one's power reaches its targets its own way.
		/// </summary>
		[Theory]
		[InlineData(Character.HeroGuy)]
		[InlineData(Character.SpaceMan)]
		[InlineData(Character.Cougar)]
		public void BoostedKillsFillTheMeterAndEachHerosPowerKillsWhatItTargetsAndEmptiesIt(Character character)
		{
			// The first wave's five enemies fill the meter; the second wave's two are left for the
			// power to kill.
			LevelScene.Play(new LevelSpec
			{
				Name = LevelScene.FirstLevel(character), Character = character,
				Areas = new[] { new AreaSpec { Waves = new[] { new[] { 0.1f, 0.2f, 0.3f, 0.4f, 0.5f }, new[] { 0.1f, 0.2f } } } }
			});
			var hero = PlayerController.Instance;
			var manager = GameplayManager.Instance;
			LevelScene.Travel(Boot.Points[1]);
			// The booster is turned on before any kill, so that every kill is counted at the
			// boosted rate.
			manager.UsingBooster = true;

			// Five kills with the booster fill the meter (9 points each); the power is offered once it is full.
			Assert.True(LevelScene.Fight(1, () => manager.SuperMeterPoints == 45 && LevelScene.AliveEnemies() == 0, 20f));
			// The button is read from the hero's private field.
			var button = hero.Get<GameObject>("_superPowerButton");
			// Looks aside so that no gaze lands on the button or an enemy while the button comes
			// up.
			Boot.Look(new Vector3(10f, 1.6f, 20f));
			Assert.True(Engine.RunUntil(() => button.activeSelf, 6f));
			// Waiting for the button must not drain the meter.
			Assert.Equal(45, manager.SuperMeterPoints);

			var icon = button.transform.Find("SuperPower");
			// Some heroes first enter targeting and others fire at once, so either state ends the
			// gaze.
			Assert.True(LevelScene.GazeUntil(icon, () => hero.IsInSuperTargeting || hero.IsPerformingSuperPower, 3f));
			// Gazing at the enemies, the power (beam, or marked targets hit at once) kills them; firing it empties the meter.
			int lowest = 45;
			Assert.True(LevelScene.Fight(1, () =>
			{
				lowest = System.Math.Min(lowest, manager.SuperMeterPoints);
				return LevelScene.AliveEnemies() == 0 && !hero.IsInSuperTargeting && !hero.IsPerformingSuperPower;
			}, 15f));
			Assert.Equal(0, lowest);
			Assert.False(button.activeSelf);
			// Any slow motion from the power has ended once the fight is over.
			Assert.Equal(1f, Time.timeScale);
		}

		[Fact]
		public void CougarsVolleyInSlowMotionReachesAMarkedEnemyFarOff()
		{
			// The spawn is moved 60 m ahead so the single enemy stands far off.
			LevelScene.Play(new LevelSpec
			{
				Name = "Cougar_Level_01", Character = Character.Cougar,
				Areas = new[] { new AreaSpec { Waves = new[] { new[] { 0.1f } } } },
				Content = content => content.transform.Find("Area1/Spawn").localPosition = new Vector3(0f, 0f, 60f)
			});
			var hero = PlayerController.Instance;
			LevelScene.Travel(Boot.Points[1]);
			// Fills the meter directly, with no kills needed.
			GameplayManager.Instance.FillSuperMeter();
			Assert.True(LevelScene.GazeUntil(hero.Get<GameObject>("_superPowerButton").transform.Find("SuperPower"), () => hero.IsInSuperTargeting, 3f));
			// Marked 60 m off, the henchman is reached by the slash, which flies on real time through the slow motion.
			var enemy = Object.FindObjectOfType<EnemyBase>();
			// The enemy's look-at indicator going hidden is what shows it has been marked.
			Assert.True(LevelScene.GazeUntil(enemy.Collider, () => !enemy.UILookAt.gameObject.activeSelf, 3f));
			// Looking aside lets the targeting window close and the marked volley fire.
			Boot.Look(new Vector3(10f, 1.6f, 20f));
			Assert.True(Engine.RunUntil(() => hero.IsPerformingSuperPower, 8f));
			Assert.True(Engine.RunUntil(() => enemy.IsDead, 2.5f));
		}

		[Fact]
		public void HeroGuysPowerWindowWithoutAPickLeavesTheNormalThrowAndAMarkedTargetGetsTheShieldFlying()
		{
			LevelScene.Play(new LevelSpec
			{
				Name = LevelScene.FirstLevel(Character.HeroGuy), Character = Character.HeroGuy,
				Areas = new[] { new AreaSpec { Waves = new[] { new[] { 0.1f } }, Enemy = Boot.Boss<LargeHenchmenEnemy>() } },
				Content = content => content.transform.Find("Area1/Spawn").localPosition = new Vector3(0f, 0f, 30f)
			});
			var hero = PlayerController.Instance;
			var shield = (ShieldController)WeaponController.Instance;
			LevelScene.Travel(Boot.Points[1]);
			LargeHenchmenEnemy big = null;
			// The boss is caught inside the predicate as soon as it exists.
			Assert.True(Engine.RunUntil(() => (big = Object.FindObjectOfType<LargeHenchmenEnemy>()) != null, 3f));
			GameplayManager.Instance.FillSuperMeter();
			var icon = hero.Get<GameObject>("_superPowerButton").transform.Find("SuperPower");

			// The targeting window runs out with no enemy picked: the next plain throw deals its normal 100.
			Assert.True(LevelScene.GazeUntil(icon, () => hero.IsInSuperTargeting, 3f));
			Boot.Look(new Vector3(10f, 1.6f, 20f));
			// The window lapses with nothing picked because the gaze stays aside.
			Assert.True(Engine.RunUntil(() => !hero.IsInSuperTargeting && !hero.IsPerformingSuperPower, 10f));
			Assert.True(LevelScene.GazeUntil(big.Collider, () => big.GetHealthPoints < 300, 3f));
			// Health goes from 300 to 200, so one plain throw deals 100.
			Assert.Equal(200, big.GetHealthPoints);

			// Marked in a second window, the enemy gets the shield, which flies to it before it comes back.
			Assert.True(Engine.RunUntil(() => shield.ShieldStatus == EHeroGuyShiledStatus.Ready, 3f));
			Assert.True(LevelScene.GazeUntil(icon, () => hero.IsInSuperTargeting, 3f));
			var statuses = new List<EHeroGuyShiledStatus>();
			// The status is recorded on every polled frame so the short FlyingToTarget state is
			// not missed.
			Assert.True(LevelScene.GazeUntil(big.Collider, () => { statuses.Add(shield.ShieldStatus); return big.IsDead; }, 5f));
			Assert.Contains(EHeroGuyShiledStatus.FlyingToTarget, statuses);
		}

		[Fact]
		public void ASecretLevelsKillsGiveNoMeter()
		{
			LevelScene.Play(new LevelSpec { Name = "SpaceMan_SecretLevel_01" });
			LevelScene.Travel(Boot.Points[1]);
			var manager = GameplayManager.Instance;
			// A kill gives bonus time, but no meter points.
			Assert.True(LevelScene.Fight(1, () => manager.BonustTimer != null && manager.BonustTimer.IsRunning, 20f));
			Assert.Equal(0, manager.SuperMeterPoints);
		}

		[Fact]
		public void AfterFiveSecondsWithoutKillsTheMeterDrainsToItsLastFullSegment()
		{
			LevelScene.Play(new LevelSpec { Areas = new[] { new AreaSpec { Waves = new[] { new[] { 0.1f, 0.2f, 0.3f, 0.4f }, new[] { 30f } } } } });
			var manager = GameplayManager.Instance;
			LevelScene.Travel(Boot.Points[1]);
			// Four kills without the booster give 20, which is 5 each.
			Assert.True(LevelScene.Fight(1, () => manager.SuperMeterPoints == 20 && LevelScene.AliveEnemies() == 0, 20f));
			Engine.Run(4.9f);
			Assert.Equal(20, manager.SuperMeterPoints);
			Engine.Run(0.2f);
			// Between 4.9 s and 5.1 s of idle time, one point has drained.
			Assert.Equal(19, manager.SuperMeterPoints);
			Engine.Run(8f);
			// After eight more seconds the meter rests at 15 rather than going on down. Below
			// full, the button stays hidden.
			Assert.Equal(15, manager.SuperMeterPoints);
			Assert.False(PlayerController.Instance.Get<GameObject>("_superPowerButton").activeSelf);
		}
	}
}
