using Player;
using Navigation.Pathfinding;
using Navigation.Waypoints;
using UnityEngine;
using Xunit;

namespace VELVOTO.Tests
{
	public class J31EnemyAITests
	{
		[Fact]
		public void HenchmanWalksItsWaypointPathTakesTheClosestSlotPunchesAndFreesItOnDeath()
		{
			LevelScene.Play(new LevelSpec
			{
				Areas = new[] { new AreaSpec { Waves = new[] { new[] { 0.1f } } } },
				Content = LevelScene.Path(new Vector3(0f, 0f, 7.5f), new Vector3(4f, 0f, 6f), new Vector3(4f, 0f, 1f), new Vector3(1f, 0f, 0.5f))
			});
			var hero = PlayerController.Instance;
			LevelScene.Travel(Boot.Points[1]);
			Boot.Look(Boot.Points[0]);

			EnemyBase enemy = null;
			float widest = 0f;
			Assert.True(Engine.RunUntil(() =>
			{
				enemy = enemy ?? Object.FindObjectOfType<EnemyBase>();
				// The largest x reached shows the enemy followed the path rather than a straight
				// line.
				if (enemy) widest = Mathf.Max(widest, enemy.transform.position.x);
				return hero.IsEnemyReachedFightingPosition[1];
			}, 20f));
			Assert.InRange(widest, 3.9f, 4.1f);
			Assert.Same(enemy.gameObject, hero.OccupiedFightingPositions[1]);
			// An enemy reaching its slot ends the perfect run.
			Assert.False(GameplayManager.Instance.HasPerfectRun);
			Assert.True(Engine.RunUntil(() => Engine.IsTriggerSet(enemy.GetComponent<Animator>(), "FistPunch"), 5f));

			Assert.True(LevelScene.GazeUntil(enemy.Collider, () => enemy.IsDead, 5f));
			// Death frees the slot and clears its reached flag.
			Assert.Null(hero.OccupiedFightingPositions[1]);
			Assert.False(hero.IsEnemyReachedFightingPosition[1]);
		}

		[Fact]
		public void HenchmenWithNoPathTakeTheFreeSlotsAndAreReportedThereAFifthComesToTheHero()
		{
			LevelScene.Play(new LevelSpec
			{
				Areas = new[] { new AreaSpec { Waves = new[] { new[] { 0.1f, 0.2f, 0.3f, 0.4f, 0.5f } } } },
				Content = content => content.transform.Find("Area1/Spawn").localPosition = new Vector3(0f, 0f, 8f)
			});
			var hero = PlayerController.Instance;
			// Switched off so that enemies crowding the hero do not end the level.
			hero.GameOverOnEnemyOverrun = false;
			LevelScene.Travel(Boot.Points[1]);
			// Looking straight up keeps the gaze off every enemy.
			Boot.Look(hero.transform.position + new Vector3(0f, 50f, 1f));

			Assert.True(Engine.RunUntil(() => System.Array.TrueForAll(hero.IsEnemyReachedFightingPosition, reached => reached), 10f));
			// Three more seconds for the fifth, which has no slot, to walk up.
			Engine.Run(3f);
			var enemies = Object.FindObjectsOfType<EnemyBase>();
			Assert.Equal(5, enemies.Length);
			foreach (var enemy in enemies)
				Assert.InRange(Vector3.Distance(enemy.controlledBody.transform.position, hero.transform.position), 0f, 1.8f);
		}

		[Fact]
		public void APathFollowsWaypointsAndConnectionsChangedAfterTheSetIsUp()
		{
			Engine.Reset();
			var set = new GameObject("Waypoints").AddComponent<WaypointSet>();
			foreach (var x in new[] { 0f, 2f, 4f }) set.AddWaypoint(new Waypoint { localPosition = new Vector3(x, 0f, 0f) });
			Path path;
			Assert.True(set.ComputePath(Vector3.zero, new Vector3(4f, 0f, 0f), out path));
			Assert.Equal(3, path.WaypointCount);

			// A connection removed after the set is built still counts: the far end becomes
			// unreachable.
			set.RemoveConnection(1, 2);
			Assert.False(set.ComputePath(Vector3.zero, new Vector3(4f, 0f, 0f), out path));
		}
	}
}
