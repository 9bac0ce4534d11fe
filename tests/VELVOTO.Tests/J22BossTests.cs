using System;
using System.Linq;
using Navigation.Waypoints;
using UnityEngine;
using Xunit;

namespace VELVOTO.Tests
{
	public class J22BossTests
	{
		// The arena of a boss area (beside its travel point, which hides once reached): a waypoint set whose navigation
		// helper holds the jump-back, retreat and ranged positions (and Bossanova's barrel groups).
		static WaypointSet Arena(Transform area, bool barrels)
		{
			var go = LevelScene.Child(area.parent.gameObject, "Arena", area.localPosition);
			var set = go.AddComponent<WaypointSet>();
			foreach (var z in new[] { 13f, 9f, 5f }) set.AddWaypoint(new Waypoint { localPosition = new Vector3(0f, 0f, z) });
			Func<string, Vector3, Transform> at = (name, p) => LevelScene.Child(go, name, p).transform;
			BossFightNavigationHelperBase helper;
			if (barrels)
			{
				var nav = go.AddComponent<BossFightNavigationHelper>();
				nav.barrelSpawners = new[] { -3f, 3f }.Select(x =>
				{
					var group = LevelScene.Child(go, "Barrels", new Vector3(x, 0f, 9f)).AddComponent<ObjectSpawner>();
					group.objects = new[] { 0, 1, 2, 3 }.Select(i => new ObjectData { parentTransform = at("Barrel", new Vector3(x, 1f, 10f + i)), objectPrefab = FightPrefabs.Grenade() }).ToArray();
					return group;
				}).ToArray();
				helper = nav;
			}
			else
				helper = go.AddComponent<SpaceManHeroGuyBossNavigationHelper>().Set("rangedPositions", new[] { at("Ranged", new Vector3(-3f, 0f, 8f)), at("Ranged", new Vector3(3f, 0f, 8f)) });
			helper.jumpBackPositions = new[] { at("JumpBack", new Vector3(-4f, 0f, 7f)), at("JumpBack", new Vector3(4f, 0f, 7f)) };
			helper.retreatPosition = at("Retreat", new Vector3(0f, 0f, 14f));
			return set;
		}

		static AreaSpec BossArea<T>(BossPhases phase, BaseStateMachineBehaviour state) where T : BossEnemy
		{
			return new AreaSpec { Waves = new[] { new[] { 0f } }, Enemy = FightPrefabs.Boss<T>(phase), State = state };
		}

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
					Assert.True(clip.IsName("Throw") && clip.normalizedTime >= 0.8f);
					before = -1;
				}
				bool hold = finishInMelee && boss.GetHealthPoints <= 300 && boss.Collider.enabled;
				LevelScene.Look(hold ? boss.transform.position + new Vector3(8f, 1.6f, 0f) : boss.MeleeInteractable.IsActive ? boss.MeleeInteractable.transform.position : boss.ShootingTarget.position);
				return boss.IsDead;
			}, 120f);
		}

		static T State<T>() where T : BaseStateMachineBehaviour { return ScriptableObject.CreateInstance<T>(); }

		[Theory]
		[InlineData("Bossanova", Character.HeroGuy, "WallpaperCA")]
		[InlineData("SpaceMan", Character.SpaceMan, "WallpaperIM")]
		[InlineData("HeroGuy", Character.Cougar, null)]
		public void TheBeatenBossFleesBetweenPhasesDiesInTheLastAndItsDefeatUnlocksTheTrophy(string bossName, Character character, string wallpaper)
		{
			AreaSpec[] areas;
			int[] health;
			if (bossName == "Bossanova")
			{
				areas = new[] { BossArea<BossanovaEnemy>(BossPhases.PhaseOne, State<BossanovaEncounterActionAreaStateController>()),
					BossArea<BossanovaEnemy>(BossPhases.PhaseTwo, State<SMBossLevelFirstBossEncounterActionAreaStateController>()) };
				health = Constants.Gameplay.BossanovaHealth;
			}
			else if (bossName == "SpaceMan")
			{
				areas = new[] { BossArea<SpaceManEnemy>(BossPhases.PhaseTwo, State<SpaceManHeroGuyEncounterActionAreaStateController>()),
					BossArea<SpaceManEnemy>(BossPhases.PhaseThree, State<SpaceManHeroGuyEncounterActionAreaStateController>()) };
				health = Constants.Gameplay.SpaceManHealth;
			}
			else
			{
				areas = new[] { BossArea<HeroGuyEnemy>(BossPhases.PhaseTwo, State<SpaceManHeroGuyEncounterActionAreaStateController>()),
					BossArea<HeroGuyEnemy>(BossPhases.PhaseThree, State<SpaceManHeroGuyEncounterActionAreaStateController>()) };
				health = Constants.Gameplay.HeroGuyHealth;
			}
			LevelScene.Play(new LevelSpec
			{
				Name = "BossFight" + bossName, Character = character, Hero = FightPrefabs.Hero(character), BossLevel = true, Areas = areas,
				Content = content =>
				{
					foreach (var name in new[] { "Area1", "Area2" })
					{
						var area = content.transform.Find(name);
						area.Find("Spawn").localPosition = new Vector3(0f, 0f, 10f);
						area.GetComponent<ActionArea>().Waves[0]._waypointSets[0] = Arena(area, bossName == "Bossanova");
					}
					var door = LevelScene.Child(content, "Door", new Vector3(0f, 0f, 32f));
					var animator = door.AddComponent<Animator>();
					animator.runtimeAnimatorController = new Engine.AnimatorController("Door").AddState("Closed").AddState("Destroy", 1f)
						.AddTransition(null, "Destroy", "Destroy").AddEvent("Destroy", 0.5f, "OnDoorDestroyed");
					door.AddComponent<BossLevelDoorController>().Set("_animator", animator).Set("_collider", door.AddComponent<BoxCollider>()).Destination = door.transform;
				}
			});
			var manager = GameplayManager.Instance;
			for (int phase = 0; phase < 2; phase++)
			{
				LevelScene.Travel(LevelScene.Points[phase + 1]);
				BossEnemy boss = null;
				Assert.True(Engine.RunUntil(() => (boss = UnityEngine.Object.FindObjectOfType<BossEnemy>()) != null, 3f));
				Assert.Equal(health[(int)boss.bossPhase], boss.GetHealthPoints);
				Assert.Equal(phase == 1, boss.IsInFinalPhase);
				Assert.True(Beat(boss, phase == 0));
				LevelScene.Look(LevelScene.Points[phase + 1].transform.position + new Vector3(10f, 1.6f, 0f));
				if (phase == 0)
				{
					// Beaten in melee before its last phase, the boss jumps back, taunts, runs off to its retreat and leaves.
					Vector3 last = boss.transform.position;
					bool jumped = false;
					Assert.True(Engine.RunUntil(() =>
					{
						if (boss) { last = boss.transform.position; jumped |= boss.GetComponent<HenchmenAnimationController>().IsJumping; }
						return !boss && LevelScene.Points[2].gameObject.activeSelf;
					}, 30f));
					Assert.True(jumped);
					Assert.InRange(Vector3.Distance(last, LevelScene.Points[1].transform.position + new Vector3(0f, 0f, 14f)), 0f, 0.5f);
				}
			}
			// The last kill may land in slow motion: time comes back to normal for the outro; a boss level gives no meter.
			Assert.True(Engine.RunUntil(() => Engine.AnimatorStateName(LevelScene.LevelAnimator) == "Outro", 5f));
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(0, manager.SuperMeterPoints);
			Assert.Equal(1, LockedContentManager.IsUnlocked("BOSS." + character));
			Assert.Equal(wallpaper != null, manager.ShowBossDefeatedCongratsWindow);
			if (wallpaper != null) Assert.Equal(1, LockedContentManager.IsUnlocked(wallpaper));
		}
	}
}
