// The host's part (stand-in for the Unity player's prefab and animator-controller loading), not the game: the heroes
// and enemies as their prefabs hold them, and the contents of the boss and training levels.
using System;
using System.Collections.Generic;
using System.Linq;
using Navigation.Waypoints;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player
{
    public static partial class Boot
    {
        // The heroes of the gameplay manager's character list.
        public static CharacterList Heroes()
        {
            // Each call builds a new list, and each entry's prefab is built anew by calling its
            // builder, so two calls give two separate sets of three hero prefabs.
            var list = ScriptableObject.CreateInstance<CharacterList>();
            list.characterList = new List<CharacterData>();
            // Each Character value is paired with the builder of its prefab, and the list keeps
            // this order: HeroGuy with Captain, SpaceMan with IronMan, Cougar with Cougar.
            foreach (var (who, prefab) in new (Character, Func<GameObject>)[] { (Character.HeroGuy, Captain), (Character.SpaceMan, IronMan), (Character.Cougar, Cougar) })
            {
                var data = ScriptableObject.CreateInstance<CharacterData>();
                // The name is the enum member's text, such as "SpaceMan", not the prefab's own
                // name ("IronMan").
                data.characterName = who.ToString();
                data.characterPrefab = prefab();
                list.characterList.Add(data);
            }
            return list;
        }

        // The fields every PlayerController prefab sets: the camera place, the fighting positions, the hands, and the
        // super power button (a gaze target whose interaction calls UseSuperPower).
        static void Hero(PlayerController hero, GameObject go, Engine.AnimatorController animator)
        {
            // Hero is the shared first step of every hero builder below, and Captain later finds
            // the "LeftHand" and "RightHand" children it creates by name, so it must run before
            // those lookups.
            go.tag = "PlayerCharacter";
            go.AddComponent<Animator>().runtimeAnimatorController = animator;
            // The camera sits at eye height, 1.6 m above the hero's root.
            hero.cameraParent = Child(go, "CameraParent", new Vector3(0f, 1.6f, 0f)).transform;
            var ring = Child(go, "FightingPositions", Vector3.zero);
            // Four slots are spaced 90 degrees apart on a 1.5 m ring; for i = 1, (0, 0, 1.5)
            // turned 90 degrees about y gives (1.5, 0, 0).
            var slots = new GameObject[4];
            for (int i = 0; i < slots.Length; i++)
                slots[i] = Child(ring, "Slot" + i, Quaternion.Euler(0f, i * 90f, 0f) * new Vector3(0f, 0f, 1.5f));
            // Set returns the component it was called on, which lets the calls chain; the string
            // is the name of the member it assigns.
            hero.Set("_fightingPositionsParent", ring).Set("_fightingPositions", slots);
            // The right hand fills HandPunch, and the left hand mirrors it at x = -0.3.
            hero.Set("HandPunch", Child(go, "RightHand", new Vector3(0.3f, 1.3f, 0.3f)));
            hero.Set("LeftHand", Child(go, "LeftHand", new Vector3(-0.3f, 1.3f, 0.3f)));
            hero.Set("PunchSFXLookup", Child(go, "PunchSFX", new Vector3(0f, 1.3f, 0.6f)));
            var button = Child(go, "SuperPowerButton", new Vector3(0f, 0.5f, 0.5f));
            hero.Set("_superPowerButton", button);
            var icon = Child(button, "SuperPower", Vector3.zero);
            // The icon goes on layer 8 (Interactables) with a 0.15 m sphere collider, so a gaze
            // ray can hit it.
            icon.layer = Interactables;
            hero.Set("_superPowerButtonIcon", icon.AddComponent<Image>());
            icon.AddComponent<SphereCollider>().radius = 0.15f;
            var power = icon.AddComponent<CallbackInteractable>();
            // All three events start empty; only the interaction event gets a listener below, so
            // hovering does nothing.
            power.InteractionCallback = new UnityEvent();
            power.HoverOnCallback = new UnityEvent();
            power.HoverOffCallback = new UnityEvent();
            // The listener is registered by method name, so interacting with the icon calls the
            // hero's UseSuperPower.
            Engine.AddPersistentListener(power.InteractionCallback, hero, "UseSuperPower");
            hero.Set("_meleeSFXPrefab", Engine.Prefab("MeleeSFX", fx => fx.AddComponent<ParticleSystem>()));
        }

        // Each hero's animator: Punch, its ranged attack and super attack, whose clips call the hero's methods.
        static Engine.AnimatorController HeroController(string ranged, string rangedEvent, string super = null, string superEvent = null)
        {
            // Punch, the ranged state and Stunned can each be entered from any state (null source)
            // by a trigger of the same name, and each returns to Idle after 0.5, its clip length;
            // both attack clips fire their event 0.1 into the clip with the argument 100.
            var c = new Engine.AnimatorController("Hero").AddState("Idle").AddState("Punch", 0.5f).AddState(ranged, 0.5f).AddState("Stunned", 0.5f)
                .AddTransition(null, "Punch", "Punch").AddTransition(null, ranged, ranged).AddTransition(null, "Stunned", "Stunned")
                .AddTransition("Punch", "Idle", null, 0.5f).AddTransition(ranged, "Idle", null, 0.5f).AddTransition("Stunned", "Idle", null, 0.5f)
                .AddEvent("Punch", 0.1f, "DeliverDamage", 100).AddEvent(ranged, 0.1f, rangedEvent, 100);
            // Only Cougar passes a super state; its event is added without the integer argument
            // the other two events get.
            if (super != null)
                c.AddState(super, 0.5f).AddTransition(null, super, super).AddTransition(super, "Idle", null, 0.5f).AddEvent(super, 0.1f, superEvent);
            return c;
        }

        /// <summary>
        /// The time-scale curve falls from 1 at time 0 to 0.25 at 0.5; Captain and Cougar each get
        /// their own copy.
        /// </summary>
        static AnimationCurve Slomo() { return new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.5f, 0.25f)); }

        // The SpaceMan hero: IronManController with its blaster shot and super beam.
        public static GameObject IronMan()
        {
            return Engine.Prefab("IronMan", go =>
            {
                var hero = go.AddComponent<IronManController>();
                Hero(hero, go, HeroController("Shoot", "DeliverBlasterDamage"));
                // The beam hangs 1.4 m up and 0.5 m ahead and starts hidden until the super power
                // shows it.
                hero.superBeam = Child(go, "SuperBeam", new Vector3(0f, 1.4f, 0.5f));
                hero.superBeam.SetActive(false);
                // Each IronMan prefab builds its own Blast prefab with a 0.1 m trigger ball; its
                // Impact child starts inactive and its Beam child active.
                hero.projectilePrefab = Engine.Prefab("Blast", p =>
                {
                    Trigger(p, 0.1f);
                    var blast = p.AddComponent<BlasterProjectile>();
                    blast.projectileEffect = Child(p, "Beam", Vector3.zero);
                    blast.impactEffect = Child(p, "Impact", Vector3.zero);
                    blast.impactEffect.SetActive(false);
                });
            });
        }

        // The HeroGuy hero: CaptainController with the shield (its weapon) hanging from the left hand.
        public static GameObject Captain()
        {
            return Engine.Prefab("Captain", go =>
            {
                var hero = go.AddComponent<CaptainController>();
                Hero(hero, go, HeroController("Throw", "ThrowShield_Internal"));
                // The hand is found by the child name that Hero created; if Hero had not run
                // first, Find would return null and .gameObject would throw.
                var left = Child(go.transform.Find("LeftHand").gameObject, "ShieldParentLeft", Vector3.zero);
                var shield = Child(left, "Shield", Vector3.zero);
                // A kinematic body with a trigger box lets the shield register overlaps while
                // being moved by code rather than by physics.
                shield.AddComponent<Rigidbody>().isKinematic = true;
                var box = shield.AddComponent<BoxCollider>();
                box.isTrigger = true;
                var controller = shield.AddComponent<ShieldController>();
                controller.shieldProjectile = shield.AddComponent<ShieldProjectile>();
                // While flying the shield follows a child of itself, and it returns to the
                // left-hand parent.
                controller.Set("_diskFlyingLookup", Child(shield, "Flying", Vector3.zero).transform).Set("_diskReturnLookup", left.transform).Set("_shieldCollider", box);
                hero.Set("ShieldParentLeft", left).Set("ShieldParentRight", Child(go.transform.Find("RightHand").gameObject, "ShieldParentRight", Vector3.zero));
                hero.Set("ShieldObject", shield).Set("_superPowerSlomoCurve", Slomo());
            });
        }

        // The Cougar hero: CougarController with its slash projectile.
        public static GameObject Cougar()
        {
            return Engine.Prefab("Cougar", go =>
            {
                var hero = go.AddComponent<CougarController>();
                // Cougar reuses the "Shoot" state name that IronMan uses but calls its own ranged
                // event, and it alone gets the SuperAttack state.
                Hero(hero, go, HeroController("Shoot", "DeliverRangedDamage_Internal", "SuperAttack", "DeliverSuperPowerWaves_Internal"));
                hero.Set("_superPowerSlomoCurve", Slomo()).Set("_projectilePrefab", Engine.Prefab("Slash", p =>
                {
                    Trigger(p, 0.4f);
                    var slash = p.AddComponent<CougarProjectile>();
                    // Each child is named after the field it fills; for example, the child
                    // "_impact" is assigned to the field _impact.
                    foreach (var part in new[] { "_leftSlash", "_rightSlash", "_centerSlash", "_impact" }) slash.Set(part, Child(p, part, Vector3.zero));
                }));
            });
        }

        // A projectile's body: a kinematic rigidbody with a trigger ball.
        static void Trigger(GameObject p, float radius)
        {
            // Both projectile kinds share this body, with a 0.1 m ball for the blast and 0.4 m for
            // the slash.
            p.AddComponent<Rigidbody>().isKinematic = true;
            var trigger = p.AddComponent<SphereCollider>();
            trigger.isTrigger = true;
            trigger.radius = radius;
        }

        // ---- enemies ----

        // An enemy as its prefab holds it: the moving root (controlledBody) with the gazed collider on the
        // Interactables layer, the EnemyInteractable, the nav agent and the animation controller; the animated body
        // (the animator, whose clips' events reach the behaviours; the enemy and its behaviour components) beneath it,
        // so that a shot's trigger reaches the interactable alone. A Throw clip calls LaunchProjectile late in it; the
        // super power target marker hangs over it.
        public static T Enemy<T>(GameObject go, Action<GameObject> behaviours = null) where T : EnemyBase
        {
            go.layer = Interactables;
            var col = go.AddComponent<CapsuleCollider>();
            // With its centre at y = 1 and a height of 1.8, the capsule spans from 0.1 m to 1.9 m
            // above the root.
            col.center = new Vector3(0f, 1f, 0f);
            col.radius = 0.3f;
            col.height = 1.8f;
            go.AddComponent<NavMeshAgent>();
            // True for BossEnemy itself and for any type derived from it.
            bool boss = typeof(BossEnemy).IsAssignableFrom(typeof(T));
            // Non-boss enemies put their animated parts under a "Body" child, while a boss puts
            // them on the root, so for a boss body and go are the same object.
            var body = boss ? go : Child(go, "Body", Vector3.zero);
            var anim = body.AddComponent<Animator>();
            // Throw lasts 1 second and calls LaunchProjectile 0.8 into it; Boss adds further
            // states to this same controller afterwards.
            anim.runtimeAnimatorController = new Engine.AnimatorController(typeof(T).Name).AddState("Idle").AddState("Throw", 1f)
                .AddTransition(null, "Throw", "Throw").AddTransition("Throw", "Idle", null, 1f).AddEvent("Throw", 0.8f, "LaunchProjectile");
            // The types are compared exactly, so a subclass of any listed type falls through to
            // HenchmenAnimationController.
            var animation = typeof(T) == typeof(BossanovaEnemy) || typeof(T) == typeof(LargeHenchmenEnemy) ? go.AddComponent<LargeHenchmenAnimationController>()
                : typeof(T) == typeof(SpaceManEnemy) ? go.AddComponent<SpaceManBossAnimationController>()
                : typeof(T) == typeof(HeroGuyEnemy) ? go.AddComponent<HeroGuyBossAnimationController>() : go.AddComponent<HenchmenAnimationController>();
            animation.Set("_animator", anim);
            // The behaviour components are added before the enemy component, and the callback runs
            // right here; Boss relies on this to have its captured locals filled by the time Enemy
            // returns.
            if (behaviours != null) behaviours(body);
            var enemy = body.AddComponent<T>();
            enemy.controlledBody = go;
            // Punches and shots both aim at the one Chest transform, 1.3 m up.
            enemy.PunchingTarget = enemy.ShootingTarget = Child(body, "Chest", new Vector3(0f, 1.3f, 0f)).transform;
            enemy.Set("_ragdollParent", Child(body, "Ragdoll", Vector3.zero));
            enemy.Set("_meshRenderer", Child(body, "Mesh", Vector3.zero).AddComponent<SkinnedMeshRenderer>());
            enemy.Set("_collider", col);
            var marker = Child(body, "Marker", Vector3.zero);
            enemy.Set("_UI", marker.AddComponent<LookAt>());
            // The target marker exists from the start but stays hidden until something activates
            // it.
            marker.SetActive(false);
            go.AddComponent<EnemyInteractable>();
            return enemy;
        }

        // A melee henchman: MobileMeleeEnemy with its behaviour components.
        public static GameObject Henchman()
        {
            // No behaviours callback is given, so the body gets only the animator, the enemy and
            // its children.
            return Engine.Prefab("Henchman", go => Enemy<MobileMeleeEnemy>(go));
        }

        // An explosive throwable (a grenade, or one of Bossanova's barrels): it stuns the hero it reaches.
        public static GameObject Grenade()
        {
            return Engine.Prefab("Grenade", g =>
            {
                // The 0.2 m sphere is not a trigger, unlike the projectiles' balls.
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
                Enemy<MobileShooterEnemy>(go, body =>
                {
                    body.AddComponent<MovementBehaviours>();
                    var ranged = body.AddComponent<RangedCombatBehaviours>();
                    ranged.throwingHand = Child(body, "Hand", new Vector3(0.3f, 1.6f, 0f)).transform;
                    // Each Grenadier prefab builds its own Grenade prefab.
                    ranged.throwablePrefab = Grenade();
                });
            });
        }

        // A large henchman or a boss with its behaviour components: its animator's Jump clip calls the jump events and
        // its DestroyDoor clip OnDestroyDoor; the melee target appears on its skeleton. A boss keeps its animator on
        // the root, where the animation controller receives the jump events.
        public static Func<GameObject> Boss<T>(BossPhases phase = BossPhases.PhaseOne) where T : LargeHenchmenEnemy
        {
            // Nothing is built yet: this returns a builder with the phase captured, and each call
            // of that builder makes a new prefab.
            return () => Engine.Prefab(typeof(T).Name, go =>
            {
                // These locals are filled inside the behaviours callback, which runs synchronously
                // within Enemy, so both are set for HeroGuyEnemy by the time the code below reads
                // them.
                HeroGuyBossShield thrown = null;
                Transform hand = null;
                var boss = Enemy<T>(go, body =>
                {
                    hand = Child(body, "Hand", new Vector3(0.4f, 1.5f, 0f)).transform;
                    if (typeof(T) == typeof(BossanovaEnemy))
                    {
                        body.AddComponent<BossanovaMovementBehaviours>();
                        body.AddComponent<BossanovaRangedCombatBehaviours>().throwingHand = hand;
                    }
                    else if (typeof(T) == typeof(SpaceManEnemy))
                    {
                        body.AddComponent<SpacemanMovementBehaviours>();
                        var ranged = body.AddComponent<SpaceManRangedCombatBehaviours>();
                        // A single transform serves as both the right and the left hand.
                        ranged.rightHandTransform = ranged.leftHandTransform = hand;
                    }
                    else if (typeof(T) == typeof(HeroGuyEnemy))
                    {
                        // HeroGuyEnemy reuses SpaceMan's movement behaviours; only its ranged
                        // combat differs.
                        body.AddComponent<SpacemanMovementBehaviours>();
                        var shield = Child(hand.gameObject, "BossShield", Vector3.zero);
                        var box = shield.AddComponent<BoxCollider>();
                        var rb = shield.AddComponent<Rigidbody>();
                        rb.isKinematic = true;
                        thrown = shield.AddComponent<HeroGuyBossShield>().Set("_rigidBody", rb).Set("_collider", box);
                        thrown.Set("_returnTransform", hand).Set("_visibleGO", Child(shield, "Visible", Vector3.zero)).Set("_trailRenderer", shield.AddComponent<TrailRenderer>());
                        body.AddComponent<HeroGuyRangedCombatBehaviours>().Set("_shield", thrown).Set("_shieldDefaultTransform", hand);
                    }
                    else
                        body.AddComponent<MovementBehaviours>();
                    // Every type passed to Boss gets melee behaviours, whichever branch ran above.
                    body.AddComponent<MeleeCombatBehaviours>();
                });
                // For a BossEnemy this is the root itself, and for a large henchman it is the Body
                // child.
                var body = boss.gameObject;
                // The animator's controller was created as an Engine.AnimatorController in Enemy,
                // which makes the cast below valid; the Jump state is entered by the "JumpStart"
                // trigger, and its events fall at 0.05, 0.1 and 1.4 within its 1.5-second length.
                var anim = body.GetComponent<Animator>();
                ((Engine.AnimatorController)anim.runtimeAnimatorController).AddState("Jump", 1.5f).AddState("DestroyDoor", 1f)
                    .AddTransition(null, "Jump", "JumpStart").AddTransition("Jump", "Idle", null, 1.5f).AddTransition(null, "DestroyDoor", "DestroyDoor")
                    .AddTransition("DestroyDoor", "Idle", null, 1f).AddEvent("Jump", 0.05f, "PrepForJump").AddEvent("Jump", 0.1f, "TakeOffGround")
                    .AddEvent("Jump", 1.4f, "ContinueMovement").AddEvent("DestroyDoor", 0.5f, "OnDestroyDoor");
                // Only the HeroGuyEnemy branch sets thrown, and for it the Throw state can also be
                // entered by the "ThrowShield" trigger.
                if (thrown != null)
                {
                    ((Engine.AnimatorController)anim.runtimeAnimatorController).AddTransition(null, "Throw", "ThrowShield");
                    thrown.Set("_heroGuyOwner", boss);
                    boss.Set("_shieldReturnTransform", hand);
                }
                if (boss is BossEnemy b)
                {
                    b.bossPhase = phase;
                    // The boss keeps a reference to the same root animator that the animation
                    // controller drives.
                    b._characterAnimator = anim;
                }
                boss.skeletonRoot = Child(body, "Skeleton", new Vector3(0f, 1.3f, 0.2f)).transform;
                var target = Child(body, "MeleeTarget", Vector3.zero);
                // The melee target has its own 0.3 m ball on layer 8, an animator and a LookAt,
                // and is handed to the boss as its melee interactable.
                target.layer = Interactables;
                target.AddComponent<SphereCollider>().radius = 0.3f;
                target.AddComponent<Animator>();
                var melee = target.AddComponent<SpecialMeleeEnemyInteractable>();
                melee.lookAtComponent = target.AddComponent<LookAt>();
                boss.Set("_meleeInteractable", melee);
                if (boss is SpaceManEnemy sm)
                {
                    // A single Laser object fills all four laser fields, and a single Thruster
                    // object, wrapped in one array, is shared by both thruster fields.
                    sm.rightHandLaser = sm.leftHandLaser = sm.laserChargeEffectsLeft = sm.laserChargeEffectsRight = Child(body, "Laser", Vector3.zero);
                    sm.footThrusters = sm.handThrusters = new[] { Child(body, "Thruster", Vector3.zero) };
                }
            });
        }
    }
}
