using System;
using UnityEngine;
using UnityEngine.Events;

namespace VELVOTO.Tests
{
	// The other heroes and the enemies of the fight jobs, as their prefabs hold them (beside LevelScene's).
	internal static class FightPrefabs
	{
		static GameObject Child(GameObject parent, string name, Vector3 at) { return LevelScene.Child(parent, name, at); }

		public static Func<GameObject> Hero(Character character)
		{
			return character == Character.HeroGuy ? Captain : character == Character.Cougar ? (Func<GameObject>)Cougar : LevelScene.IronMan;
		}

		// The hero with its super power button: a gaze target (the icon) whose interaction calls UseSuperPower.
		public static Func<GameObject> WithPowerButton(Func<GameObject> hero)
		{
			return () =>
			{
				var go = hero();
				var icon = go.transform.Find("SuperPowerButton/Icon").gameObject;
				icon.AddComponent<SphereCollider>().radius = 0.15f;
				var button = icon.AddComponent<CallbackInteractable>();
				button.InteractionCallback = new UnityEvent();
				button.HoverOnCallback = new UnityEvent();
				button.HoverOffCallback = new UnityEvent();
				Engine.AddPersistentListener(button.InteractionCallback, go.GetComponent<PlayerController>(), "UseSuperPower");
				return go;
			};
		}

		// The enemy with its target marker (the LookAt the super power targeting shows over it).
		public static Func<GameObject> WithMarker(Func<GameObject> enemy)
		{
			return () =>
			{
				var go = enemy();
				var marker = Engine.Prefab("Marker", m => go.GetComponent<EnemyBase>().Set("_UI", m.AddComponent<LookAt>()));
				marker.transform.SetParent(go.transform, false);
				marker.SetActive(false);
				return go;
			};
		}

		// Each hero's animator: Punch, its ranged attack and super attack, whose clips call the hero's methods.
		static Engine.AnimatorController Controller(string ranged, string rangedEvent, string super = null, string superEvent = null)
		{
			var c = new Engine.AnimatorController("Hero").AddState("Idle").AddState("Punch", 0.5f).AddState(ranged, 0.5f).AddState("Stunned", 0.5f)
				.AddTransition(null, "Punch", "Punch").AddTransition(null, ranged, ranged).AddTransition(null, "Stunned", "Stunned")
				.AddTransition("Punch", "Idle", null, 0.5f).AddTransition(ranged, "Idle", null, 0.5f).AddTransition("Stunned", "Idle", null, 0.5f)
				.AddEvent("Punch", 0.1f, "DeliverDamage", 100).AddEvent(ranged, 0.1f, rangedEvent, 100);
			if (super != null)
				c.AddState(super, 0.5f).AddTransition(null, super, super).AddTransition(super, "Idle", null, 0.5f).AddEvent(super, 0.1f, superEvent);
			return c;
		}

		static AnimationCurve Slomo() { return new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.5f, 0.25f)); }

		// The HeroGuy hero: CaptainController with the shield (its weapon) hanging from the left hand.
		public static GameObject Captain()
		{
			return Engine.Prefab("Captain", go =>
			{
				go.tag = "PlayerCharacter";
				go.AddComponent<Animator>().runtimeAnimatorController = Controller("Throw", "ThrowShield_Internal");
				var hero = go.AddComponent<CaptainController>();
				LevelScene.Hero(hero, go);
				var left = Child(hero.Get<GameObject>("LeftHand"), "ShieldParentLeft", Vector3.zero);
				var shield = Child(left, "Shield", Vector3.zero);
				shield.AddComponent<Rigidbody>().isKinematic = true;
				var box = shield.AddComponent<BoxCollider>();
				box.isTrigger = true;
				var controller = shield.AddComponent<ShieldController>();
				controller.shieldProjectile = shield.AddComponent<ShieldProjectile>();
				controller.Set("_diskFlyingLookup", Child(shield, "Flying", Vector3.zero).transform).Set("_diskReturnLookup", left.transform).Set("_shieldCollider", box);
				hero.Set("ShieldParentLeft", left).Set("ShieldParentRight", Child(hero.Get<GameObject>("HandPunch"), "ShieldParentRight", Vector3.zero));
				hero.Set("ShieldObject", shield).Set("_superPowerSlomoCurve", Slomo());
			});
		}

		// The Cougar hero: CougarController with its slash projectile.
		public static GameObject Cougar()
		{
			return Engine.Prefab("Cougar", go =>
			{
				go.tag = "PlayerCharacter";
				go.AddComponent<Animator>().runtimeAnimatorController = Controller("Shoot", "DeliverRangedDamage_Internal", "SuperAttack", "DeliverSuperPowerWaves_Internal");
				var hero = go.AddComponent<CougarController>();
				LevelScene.Hero(hero, go);
				hero.Set("_superPowerSlomoCurve", Slomo()).Set("_projectilePrefab", Engine.Prefab("Slash", p =>
				{
					p.AddComponent<Rigidbody>().isKinematic = true;
					var trigger = p.AddComponent<SphereCollider>();
					trigger.isTrigger = true;
					trigger.radius = 0.4f;
					var slash = p.AddComponent<CougarProjectile>();
					foreach (var part in new[] { "_leftSlash", "_rightSlash", "_centerSlash", "_impact" }) slash.Set(part, Child(p, part, Vector3.zero));
				}));
			});
		}

		// An enemy body as LevelScene's henchman has it, with an animator whose Throw clip calls `throwEvent` late in it.
		static GameObject Body(string name, GameObject go, string throwEvent)
		{
			go.layer = LevelScene.Interactables;
			var col = go.AddComponent<CapsuleCollider>();
			col.center = new Vector3(0f, 1f, 0f);
			col.radius = 0.3f;
			col.height = 1.8f;
			go.AddComponent<NavMeshAgent>();
			var anim = go.AddComponent<Animator>();
			anim.runtimeAnimatorController = new Engine.AnimatorController(name).AddState("Idle").AddState("Throw", 1f)
				.AddTransition(null, "Throw", "Throw").AddTransition("Throw", "Idle", null, 1f).AddEvent("Throw", 0.8f, throwEvent);
			return go;
		}

		// An explosive throwable (a grenade, or one of Bossanova's barrels): it stuns the hero it reaches.
		public static GameObject Grenade()
		{
			return Engine.Prefab("Grenade", g =>
			{
				g.AddComponent<SphereCollider>().radius = 0.2f;
				var body = g.AddComponent<Rigidbody>();
				body.isKinematic = true;
				var grenade = g.AddComponent<ExplosiveThrowable>().Set("_rigidBody", body);
				grenade.meshRenderer = Child(g, "Mesh", Vector3.zero).AddComponent<MeshRenderer>();
				grenade.trailRenderer = g.AddComponent<TrailRenderer>();
				grenade.Set("_particleSystemEffect", Child(g, "Blast", Vector3.zero).AddComponent<ParticleSystem>());
			});
		}

		// A grenadier: MobileShooterEnemy that runs into its shooting position and throws explosive grenades.
		public static GameObject Grenadier()
		{
			return Engine.Prefab("Grenadier", go =>
			{
				Body("Grenadier", go, "LaunchProjectile");
				go.AddComponent<HenchmenAnimationController>().Set("_animator", go.GetComponent<Animator>());
				go.AddComponent<MovementBehaviours>();
				var ranged = go.AddComponent<RangedCombatBehaviours>();
				ranged.throwingHand = Child(go, "Hand", new Vector3(0.3f, 1.6f, 0f)).transform;
				ranged.throwablePrefab = Grenade();
				var enemy = go.AddComponent<MobileShooterEnemy>();
				LevelScene.Enemy(enemy, go, go.GetComponent<Collider>());
				go.AddComponent<EnemyInteractable>();
			});
		}

		// A large henchman or a boss with its behaviour components: its animator's Jump clip calls the jump events and
		// its DestroyDoor clip OnDestroyDoor; the melee target appears on its skeleton.
		public static Func<GameObject> Boss<T>(BossPhases phase = BossPhases.PhaseOne) where T : LargeHenchmenEnemy
		{
			return () => Engine.Prefab(typeof(T).Name, go =>
			{
				Body(typeof(T).Name, go, "LaunchProjectile");
				var anim = go.GetComponent<Animator>();
				((Engine.AnimatorController)anim.runtimeAnimatorController).AddState("Jump", 1.5f).AddState("DestroyDoor", 1f)
					.AddTransition(null, "Jump", "JumpStart").AddTransition("Jump", "Idle", null, 1.5f).AddTransition(null, "DestroyDoor", "DestroyDoor")
					.AddTransition("DestroyDoor", "Idle", null, 1f).AddEvent("Jump", 0.05f, "PrepForJump").AddEvent("Jump", 0.1f, "TakeOffGround")
					.AddEvent("Jump", 1.4f, "ContinueMovement").AddEvent("DestroyDoor", 0.5f, "OnDestroyDoor");
				var hand = Child(go, "Hand", new Vector3(0.4f, 1.5f, 0f)).transform;
				if (typeof(T) == typeof(BossanovaEnemy))
				{
					go.AddComponent<LargeHenchmenAnimationController>();
					go.AddComponent<BossanovaMovementBehaviours>();
					go.AddComponent<BossanovaRangedCombatBehaviours>().throwingHand = hand;
				}
				else if (typeof(T) == typeof(SpaceManEnemy))
				{
					go.AddComponent<SpaceManBossAnimationController>();
					go.AddComponent<SpacemanMovementBehaviours>();
					var ranged = go.AddComponent<SpaceManRangedCombatBehaviours>();
					ranged.rightHandTransform = ranged.leftHandTransform = hand;
				}
				else if (typeof(T) == typeof(HeroGuyEnemy))
				{
					go.AddComponent<HeroGuyBossAnimationController>();
					((Engine.AnimatorController)anim.runtimeAnimatorController).AddTransition(null, "Throw", "ThrowShield");
					go.AddComponent<SpacemanMovementBehaviours>();
					var shield = Child(hand.gameObject, "BossShield", Vector3.zero);
					var box = shield.AddComponent<BoxCollider>();
					var body = shield.AddComponent<Rigidbody>();
					body.isKinematic = true;
					var thrown = shield.AddComponent<HeroGuyBossShield>().Set("_rigidBody", body).Set("_collider", box);
					thrown.Set("_returnTransform", hand).Set("_visibleGO", Child(shield, "Visible", Vector3.zero)).Set("_trailRenderer", shield.AddComponent<TrailRenderer>());
					go.AddComponent<HeroGuyRangedCombatBehaviours>().Set("_shield", thrown).Set("_shieldDefaultTransform", hand);
				}
				else
				{
					go.AddComponent<LargeHenchmenAnimationController>();
					go.AddComponent<MovementBehaviours>();
				}
				go.GetComponent<HenchmenAnimationController>().Set("_animator", anim);
				go.AddComponent<MeleeCombatBehaviours>();
				var boss = go.AddComponent<T>();
				LevelScene.Enemy(boss, go, go.GetComponent<Collider>());
				if (boss is BossEnemy b)
				{
					b.bossPhase = phase;
					b._characterAnimator = anim;
				}
				boss.skeletonRoot = Child(go, "Skeleton", new Vector3(0f, 1.3f, 0.2f)).transform;
				var target = Child(go, "MeleeTarget", Vector3.zero);
				target.layer = LevelScene.Interactables;
				target.AddComponent<SphereCollider>().radius = 0.3f;
				target.AddComponent<Animator>();
				var melee = target.AddComponent<SpecialMeleeEnemyInteractable>();
				melee.lookAtComponent = target.AddComponent<LookAt>();
				boss.Set("_meleeInteractable", melee);
				if (boss is SpaceManEnemy sm)
				{
					sm.rightHandLaser = sm.leftHandLaser = sm.laserChargeEffectsLeft = sm.laserChargeEffectsRight = Child(go, "Laser", Vector3.zero);
					sm.footThrusters = sm.handThrusters = new[] { Child(go, "Thruster", Vector3.zero) };
				}
				if (boss is HeroGuyEnemy)
				{
					boss.Set("_shieldReturnTransform", hand);
					go.GetComponentInChildren<HeroGuyBossShield>().Set("_heroGuyOwner", boss);
				}
				go.AddComponent<EnemyInteractable>();
			});
		}
	}
}
