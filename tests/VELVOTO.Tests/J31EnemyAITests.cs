using Player;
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
				if (enemy) widest = Mathf.Max(widest, enemy.transform.position.x);
				return hero.IsEnemyReachedFightingPosition[1];
			}, 20f));
			Assert.InRange(widest, 3.9f, 4.1f);
			Assert.Same(enemy.gameObject, hero.OccupiedFightingPositions[1]);
			Assert.False(GameplayManager.Instance.HasPerfectRun);
			Assert.True(Engine.RunUntil(() => Engine.IsTriggerSet(enemy.GetComponent<Animator>(), "FistPunch"), 5f));

			Assert.True(LevelScene.GazeUntil(enemy.Collider, () => enemy.IsDead, 5f));
			Assert.Null(hero.OccupiedFightingPositions[1]);
			Assert.False(hero.IsEnemyReachedFightingPosition[1]);
		}
	}
}
