using System;
using System.Collections.Generic;
using System.Reflection;
using Screens;
using TorbeDor;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace VELVOTO.Tests
{
    // One area of the test level, in the order the player reaches them. Waves == null: a plain travel point.
    internal sealed class AreaSpec
    {
        public float ClearingTime = 60f;                        // TimeForClearingActionArea, every difficulty
        public float[][] Waves = { new[] { 0.5f, 1f } };        // per wave, the spawn times of its enemies
        public Func<GameObject> Enemy = LevelScene.Henchman;    // enemy prefab of the waves
        public BaseStateMachineBehaviour State;                 // the area's animator state (ActionAreaID is set)
    }

    internal sealed class LevelSpec
    {
        public string Name = "TestLevel";
        public Character Character = Character.SpaceMan;        // the scene's default character
        public Func<GameObject> Hero = LevelScene.IronMan;      // its prefab
        public AreaSpec[] Areas = { new AreaSpec() };
        public TimingData Timing = new TimingData { OneStarTiming = 120, TwoStarTiming = 90, ThreeStarTiming = 60 };
        public string NextLevel = "NextLevel";
        public ECharacterBios Bio = ECharacterBios.IronMan;
        public bool BossLevel;
        public Action<GameObject> Content;                      // more objects of the level, under [Content]
    }

    // What a level scene and the prefabs it uses hold, with the persistent managers of the game around it:
    // ScreenManager (with its screen states, Utilities, Localization, CALeaderboard), the persistent camera
    // (VR rig, VRTargetingManager, InGameUIManager, RiftFade), and the level: [Content] with its travel points
    // (index 0 the start, then one per area, then the exit, whose showing calls GameplayManager.Victory), waves
    // and hidden tokens; [Gameplay] with GameplayManager, TimeController, TonemappingManager, the audio manager
    // and the level animator (Idle -Next-> Intro -Next-> Area1 -Next-> ... ; Outro on "Outro").
    // Area i stands at (0, 0, 20 i), facing +z; its enemies spawn two metres ahead of it.
    internal static class LevelScene
    {
        public const int Interactables = 8;
        public static LevelSpec Spec;
        public static Animator ScreenAnimator, LevelAnimator;
        public static List<ActionAreaNavPoint> Points;           // start, areas..., exit
        public static HiddenCollectibleInteractable[] Tokens;
        public static GameOverController GameOverUI;
        public static Button TryAgainButton, WarRoomButton;

        public static string Transition { get { return "Gameplay." + Spec.Name; } }
        public static ActionAreaNavPoint Exit { get { return Points[Points.Count - 1]; } }

        // A fresh world with the managers and the persistent camera up, the level not yet entered.
        public static void Boot(LevelSpec spec = null)
        {
            TestHost.Fresh();
            Spec = spec ?? new LevelSpec();
            Points = null;
            ResetStatic(typeof(PlayerController), "_stunTimer", null);
            ResetStatic(typeof(TutorialManager), "_globalRead", false);
            GoalCollectionListener.ActiveListeners = 0;
            ((System.Collections.IDictionary)typeof(DalvarenMessage).GetField("_handlers", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
            foreach (var t in new[] { typeof(PersistentSingleton<ScreenManager>), typeof(PersistentSingleton<Utilities>), typeof(PersistentSingleton<Localization>) })
                ResetStatic(t, "_applicationIsQuitting", false);

            Engine.SetBuildScenes("Boot", "LoadingScene", Spec.Name, "GameOver", "PersistentCamera", "Cardboard_CameraRig");
            Engine.RegisterScene(Spec.Name, BuildLevel);
            Engine.RegisterScene("GameOver", BuildGameOver);
            Engine.RegisterScene("PersistentCamera", BuildCamera);
            Engine.RegisterScene("Cardboard_CameraRig", () =>
            {
                var rig = new GameObject("CameraRig");
                var cam = Child(rig, "Main Camera", Vector3.zero).AddComponent<Camera>();
                var helper = rig.AddComponent<VRCameraHelper>();
                helper._cardboard = rig.AddComponent<Cardboard>();
                helper.headTransform = cam.transform;
                helper.mainCamera = cam;
            });
            Engine.Build(BuildManagers);
            SceneManager.LoadScene("PersistentCamera", LoadSceneMode.Additive);
            Engine.Step();
        }

        // Boots and enters the level through its screen transition; returns once the intro has set the player up.
        public static void Play(LevelSpec spec = null)
        {
            Boot(spec);
            ScreenManager.Instance.TriggerTransitionWithName(Transition);
            if (!Engine.RunUntil(() => Points != null && !Points[0].gameObject.activeSelf && Points[1].gameObject.activeSelf, 5f))
                throw new InvalidOperationException("The level intro did not show the first destination");
        }

        // The player's head turned to a point or an object (its collider's centre).
        public static void Look(Vector3 point)
        {
            var head = PersistentCameraManager.Instance.MainCamera.transform;
            head.rotation = Quaternion.LookRotation(point - head.position);
        }

        public static void Look(Component target)
        {
            var c = target.GetComponent<Collider>();
            Look(c != null ? c.bounds.center : target.transform.position);
        }

        // Keeps looking at the target (while it exists) until done holds.
        public static bool GazeUntil(Component target, Func<bool> done, float maxSeconds = 10f)
        {
            return Engine.RunUntil(() => { if (target) Look(target); return done(); }, maxSeconds);
        }

        // Gazes at a travel point until it is taken, then lets the blink move the player there.
        public static void Travel(ActionAreaNavPoint point)
        {
            if (!GazeUntil(point, () => !point.gameObject.activeSelf, 3f))
                throw new InvalidOperationException("Travel point " + point.name + " was not taken");
            Engine.Run(0.5f);
        }

        // Where area i's enemies stand, at chest height.
        public static Vector3 SpawnChest(int area)
        {
            return Points[area].transform.Find("Spawn").position + Vector3.up;
        }

        // Fights in area i, gazing at its spawn point, until done holds.
        public static bool Fight(int area, Func<bool> done, float maxSeconds = 30f)
        {
            return Engine.RunUntil(() => { Look(SpawnChest(area)); return done(); }, maxSeconds);
        }

        public static int AliveEnemies()
        {
            int n = 0;
            foreach (var e in UnityEngine.Object.FindObjectsOfType<EnemyBase>()) if (!e.IsDead) n++;
            return n;
        }

        // ---- prefabs ----

        // A melee henchman as its prefab holds it: collider on the Interactables layer, nav agent, animation
        // controller, MobileMeleeEnemy with its behaviour components, EnemyInteractable.
        public static GameObject Henchman()
        {
            return Engine.Prefab("Henchman", go =>
            {
                go.layer = Interactables;
                var col = go.AddComponent<CapsuleCollider>();
                col.center = new Vector3(0f, 1f, 0f);
                col.radius = 0.3f;
                col.height = 1.8f;
                go.AddComponent<NavMeshAgent>();
                go.AddComponent<HenchmenAnimationController>().Set("_animator", go.AddComponent<Animator>());
                var enemy = go.AddComponent<MobileMeleeEnemy>();
                Enemy(enemy, go, col);
                go.AddComponent<EnemyInteractable>();
            });
        }

        // The fields every EnemyBase prefab sets.
        public static void Enemy(EnemyBase enemy, GameObject go, Collider col)
        {
            enemy.controlledBody = go;
            enemy.PunchingTarget = enemy.ShootingTarget = Child(go, "Chest", new Vector3(0f, 1.3f, 0f)).transform;
            enemy.Set("_ragdollParent", Child(go, "Ragdoll", Vector3.zero));
            enemy.Set("_meshRenderer", Child(go, "Body", Vector3.zero).AddComponent<SkinnedMeshRenderer>());
            enemy.Set("_collider", col);
        }

        // The SpaceMan hero: IronManController with its fighting positions, hands, camera parent and animator
        // (Punch and Shoot states whose clips call DeliverDamage / DeliverBlasterDamage).
        public static GameObject IronMan()
        {
            return Engine.Prefab("IronMan", go =>
            {
                go.tag = "PlayerCharacter";
                var anim = go.AddComponent<Animator>();
                anim.runtimeAnimatorController = HeroController();
                var hero = go.AddComponent<IronManController>();
                Hero(hero, go);
                hero.superBeam = Child(go, "SuperBeam", new Vector3(0f, 1.4f, 0.5f));
                hero.superBeam.SetActive(false);
                hero.projectilePrefab = Engine.Prefab("Blast", p =>
                {
                    p.AddComponent<Rigidbody>().isKinematic = true;
                    var trigger = p.AddComponent<SphereCollider>();
                    trigger.isTrigger = true;
                    trigger.radius = 0.1f;
                    var blast = p.AddComponent<BlasterProjectile>();
                    blast.projectileEffect = Child(p, "Beam", Vector3.zero);
                    blast.impactEffect = Child(p, "Impact", Vector3.zero);
                    blast.impactEffect.SetActive(false);
                });
            });
        }

        public static Engine.AnimatorController HeroController()
        {
            return new Engine.AnimatorController("Hero")
                .AddState("Idle").AddState("Punch", 0.5f).AddState("Shoot", 0.5f).AddState("Stunned", 0.5f)
                .AddTransition(null, "Punch", "Punch").AddTransition(null, "Shoot", "Shoot").AddTransition(null, "Stunned", "Stunned")
                .AddTransition("Punch", "Idle", null, 0.5f).AddTransition("Shoot", "Idle", null, 0.5f).AddTransition("Stunned", "Idle", null, 0.5f)
                .AddEvent("Punch", 0.1f, "DeliverDamage", 100).AddEvent("Shoot", 0.1f, "DeliverBlasterDamage", 100);
        }

        // The fields every PlayerController prefab sets.
        public static void Hero(PlayerController hero, GameObject go)
        {
            hero.cameraParent = Child(go, "CameraParent", new Vector3(0f, 1.6f, 0f)).transform;
            var ring = Child(go, "FightingPositions", Vector3.zero);
            var slots = new GameObject[4];
            for (int i = 0; i < slots.Length; i++)
                slots[i] = Child(ring, "Slot" + i, Quaternion.Euler(0f, i * 90f, 0f) * new Vector3(0f, 0f, 1.5f));
            hero.Set("_fightingPositionsParent", ring).Set("_fightingPositions", slots);
            hero.Set("HandPunch", Child(go, "RightHand", new Vector3(0.3f, 1.3f, 0.3f)));
            hero.Set("LeftHand", Child(go, "LeftHand", new Vector3(-0.3f, 1.3f, 0.3f)));
            hero.Set("PunchSFXLookup", Child(go, "PunchSFX", new Vector3(0f, 1.3f, 0.6f)));
            var button = Child(go, "SuperPowerButton", new Vector3(0f, 0.5f, 0.5f));
            hero.Set("_superPowerButton", button);
            var icon = Child(button, "Icon", Vector3.zero);
            icon.layer = Interactables;
            hero.Set("_superPowerButtonIcon", icon.AddComponent<Image>());
            hero.Set("_meleeSFXPrefab", Engine.Prefab("MeleeSFX", fx => fx.AddComponent<ParticleSystem>()));
        }

        // ---- scenes ----

        static void BuildManagers()
        {
            var go = new GameObject("ScreenManager");
            go.tag = "GameManagers";
            UnityEngine.Object.DontDestroyOnLoad(go);
            var animator = go.AddComponent<Animator>();
            var gameplay = ScriptableObject.CreateInstance<DefaultGameplayScreen>();
            gameplay.Set("_levelName", Spec.Name);
            gameplay.NextLevelName = Spec.NextLevel;
            gameplay.UnlockableBIO = Spec.Bio;
            gameplay.IsBossLevel = Spec.BossLevel;
            var gameOver = ScriptableObject.CreateInstance<GameOverScreen>().Set("_levelName", "GameOver");
            animator.runtimeAnimatorController = new Engine.AnimatorController("Screens")
                .AddState("Boot").AddState("Gameplay", gameplay).AddState("GameOver", gameOver).AddState("WarRoom").AddState("NextLevel")
                .AddTransition(null, "Gameplay", Transition).AddTransition(null, "GameOver", "GameOver")
                .AddTransition(null, "WarRoom", "WarRoom").AddTransition(null, "NextLevel", "NextLevel");
            ScreenAnimator = animator;

            var info = ScriptableObject.CreateInstance<SceneScriptableObject>();
            info.CharacterTypes = new List<Character> { Character.HeroGuy, Character.SpaceMan, Character.Cougar };
            info.LevelData = new List<SceneLevelInfo>();
            foreach (var c in info.CharacterTypes)
                info.LevelData.Add(c != Spec.Character ? new SceneLevelInfo { Levels = new List<string>(), Transitions = new List<string>(), LevelsPrettyName = new List<string>(), CompletionTimeData = new List<TimingData>() }
                    : new SceneLevelInfo
                    {
                        Levels = new List<string> { Spec.Name, Spec.NextLevel }, Transitions = new List<string> { Transition, "Gameplay." + Spec.NextLevel },
                        LevelsPrettyName = new List<string> { "Test Level", "Next Level" }, CompletionTimeData = new List<TimingData> { Spec.Timing, Spec.Timing }
                    });
            go.AddComponent<ScreenManager>().Set("_animator", animator).Set("_sceneInfo", info);
            go.AddComponent<Utilities>();
            go.AddComponent<CALeaderboard>();
            var table = ScriptableObject.CreateInstance<StringTable>();
            table.keys = new[] { "GAMEOVER_TIME", "GAMEOVER_TIME_BODY", "GAMEOVER_OVERRUN", "GAMEOVER_OVERRUN_BODY", "HUD_Action_Text", "HUD_Clear_Text" };
            table.pages = new[] { new StringsPage("English", 6) { strings = new[] { "Out of time", "The clock ran out.", "Overrun", "They got you.", "ACTION", "CLEAR" } } };
            go.AddComponent<Localization>().Table = table;
        }

        static void BuildCamera()
        {
            var go = new GameObject("PersistentCamera");
            go.tag = "PersistentCamera";
            go.AddComponent<PersistentCameraManager>();
            go.AddComponent<VRTargetingManager>().Set("_vrInputModule", go.AddComponent<Canvas>());
            go.AddComponent<MeshRenderer>();
            go.AddComponent<RiftFade>();
            var hud = Engine.Prefab("HUD", HudPanel);
            var ui = go.AddComponent<InGameUIManager>();
            ui.Set("_heroGuyHUDPrefab", hud).Set("_spaceManHUDPrefab", hud).Set("_cougarHUDPrefab", hud);
            ui.Set("_warRoomHUDPanelPrefab", Engine.Prefab("WarroomHUD", p => p.AddComponent<WarroomHUD_Reticle>().Set("_reticleAnimator", p.AddComponent<Animator>())));
            ui.Set("_victoryPanelPrefab", Engine.Prefab("VictoryPanel", VictoryPanel));
            foreach (var parent in new[] { "_GenericHUDParent", "_mainHUDPanelParent", "_warroomHUDPanelParent", "_victoryPanelParent" })
                ui.Set(parent, Child(go, parent, new Vector3(0f, 0f, 2f)).transform);
            ui.Set("_slomoFXGO", Child(go, "SlomoFX", Vector3.zero));
        }

        static void HudPanel(GameObject p)
        {
            var panel = p.AddComponent<HG_HUD_MainPanel>();
            panel.Set("_reticleAnimator", p.AddComponent<Animator>()).Set("_gameText", Child(p, "Time", Vector3.zero).AddComponent<Text>());
            panel.Set("_slomoText", Child(p, "Slomo", Vector3.zero).AddComponent<Text>());
            panel.SuperMeter = Child(p, "SuperMeter", Vector3.zero).AddComponent<SuperMeter>().Set("_superMeterFillImage", Child(p, "Fill", Vector3.zero).AddComponent<Image>());
            var tokens = new GameObject[3];
            for (int i = 0; i < 3; i++) tokens[i] = Child(p, "Token" + i, Vector3.zero);
            panel.Set("_collectibleHelper", Child(p, "Collectibles", Vector3.zero).AddComponent<CollectibleHelper>().Set("_activeCollectibles", tokens));
            panel.Set("_rightSegmentEmpty", Child(p, "SegmentEmpty", Vector3.zero)).Set("_rightSegmentFilled", Child(p, "SegmentFilled", Vector3.zero));
        }

        static void VictoryPanel(GameObject p)
        {
            var panel = p.AddComponent<VictoryPanel>();
            panel.Set("_animator", p.AddComponent<Animator>());
            foreach (var text in new[] { "_itemsCollectedText", "_levelTimeText", "_unlockedBIOText", "_unlockedLevelText", "_titleText", "_accessText" })
                panel.Set(text, Child(p, text, Vector3.zero).AddComponent<Text>());
            var stars = new GameObject[3];
            for (int i = 0; i < 3; i++) stars[i] = Child(p, "Star" + i, Vector3.zero);
            panel.Set("_starHelper", Child(p, "Stars", Vector3.zero).AddComponent<LevelInfoStarHelper>().Set("_Stars", stars));
            panel.Set("_newRecordGroup", Child(p, "NewRecord", Vector3.zero)).Set("_tokenBG", Child(p, "TokenBG", Vector3.zero));
        }

        static void BuildLevel()
        {
            var content = new GameObject(Constants.Scene.ContentGroupName);
            var helper = content.AddComponent<GameplayHelper>();
            var sceneHelper = content.AddComponent<SceneHelper>();
            sceneHelper.DefaultSceneCharacter = Spec.Character;
            sceneHelper.CameraParent = Child(content, "SceneCamera", new Vector3(0f, 1.6f, 0f)).transform;

            var container = new GameObject(Constants.Scene.GameplayContainerName);
            container.tag = "GameplayContainer";
            var manager = container.AddComponent<GameplayManager>();
            var hero = ScriptableObject.CreateInstance<CharacterData>();
            hero.characterName = Spec.Character.ToString();
            hero.characterPrefab = Spec.Hero();
            manager.characters = ScriptableObject.CreateInstance<CharacterList>();
            manager.characters.characterList = new List<CharacterData> { hero };
            container.AddComponent<TimeController>().sloMoFactorCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0.25f));
            container.AddComponent<TonemappingManager>();
            container.AddComponent<GameplayAudioManager>().Set("_mixer", new AudioMixer());

            var controller = new Engine.AnimatorController("Level").AddState("Idle").AddState("Intro", ScriptableObject.CreateInstance<GameplayIntroState>())
                .AddState("Outro", ScriptableObject.CreateInstance<GameplayOutroState>()).AddTransition("Idle", "Intro", "Next").AddTransition(null, "Outro", "Outro");
            Points = new List<ActionAreaNavPoint> { Point<ActionAreaNavPoint>(content, "Start", Vector3.zero) };
            string previous = "Intro";
            for (int i = 1; i <= Spec.Areas.Length; i++)
            {
                var spec = Spec.Areas[i - 1];
                var pos = new Vector3(0f, 0f, 20f * i);
                ActionAreaNavPoint point;
                if (spec.Waves == null)
                    point = Point<ActionAreaNavPoint>(content, "Point" + i, pos);
                else
                {
                    var area = Point<ActionArea>(content, "Area" + i, pos);
                    area.TimeForClearingActionArea = new[] { spec.ClearingTime, spec.ClearingTime, spec.ClearingTime };
                    var spawn = Child(area.gameObject, "Spawn", new Vector3(0f, 0f, 2f)).transform;
                    spawn.rotation = Quaternion.Euler(0f, 180f, 0f);
                    var prefab = spec.Enemy();
                    area.Waves = Array.ConvertAll(spec.Waves, times => new WaveInformation
                    {
                        WaveLabel = "Wave", _spawnTransforms = new[] { spawn }, _waypointSets = new Navigation.Waypoints.WaypointSet[1],
                        _enemyPrefabs = new[] { prefab }, _shootingPositions = new ShootingPosition[1], _time = times, _lut = new EnemyLUT[times.Length]
                    });
                    point = area;
                }
                var state = spec.State ?? (spec.Waves == null ? (BaseStateMachineBehaviour)ScriptableObject.CreateInstance<NavPointStateBehaviour>() : ScriptableObject.CreateInstance<GameplayActionAreaStateController>());
                state.Set("ActionAreaID", i);
                controller.AddState("Area" + i, state).AddTransition(previous, "Area" + i, "Next");
                previous = "Area" + i;
                Points[i - 1].Destinations.Add(point);
                Points.Add(point);
            }
            var exit = Point<ActionAreaNavPoint>(content, "Exit", new Vector3(0f, 0f, 20f * (Spec.Areas.Length + 1)));
            exit.gameObject.AddComponent<MonoBehaviourCallbacks>().OnEnableEvent.AddListener(manager.Victory);
            exit.gameObject.SetActive(false);
            Points[Points.Count - 1].Destinations.Add(exit);
            helper.ActionAreas = new List<ActionAreaNavPoint>(Points);
            Points.Add(exit);

            Tokens = new HiddenCollectibleInteractable[3];
            for (int i = 0; i < 3; i++)
                Tokens[i] = Point<HiddenCollectibleInteractable>(content, "Token" + i, new Vector3(4f * (i - 1), 0f, -5f)).Set("TokenID", i);
            content.AddComponent<TokensHelper>().Set("_tokens", Array.ConvertAll(Tokens, t => t.gameObject));
            if (Spec.Content != null) Spec.Content(content);

            var machine = Child(container, "StateMachine", Vector3.zero);
            machine.AddComponent<StateHelper>().Set("_routineRunnerPrefab", Engine.Prefab("RoutineRunner", r => r.AddComponent<RoutineRunner>()));
            LevelAnimator = machine.AddComponent<Animator>();
            LevelAnimator.runtimeAnimatorController = controller;
            LevelAnimator.enabled = false;
        }

        // An interactable of the level: a one-metre ball on the Interactables layer.
        public static T Point<T>(GameObject parent, string name, Vector3 position) where T : BaseInteractableObject
        {
            var go = Child(parent, name, position);
            go.layer = Interactables;
            var col = go.AddComponent<SphereCollider>();
            col.center = new Vector3(0f, 1f, 0f);
            col.radius = 0.5f;
            var point = go.AddComponent<T>();
            if (point is ActionAreaNavPoint nav) nav.MovementDestination = go.transform;
            return point;
        }

        static void BuildGameOver()
        {
            var go = new GameObject("GameOver");
            go.AddComponent<SceneHelper>().CameraParent = go.transform;
            var ui = Child(go, "UI", Vector3.zero);
            GameOverUI = go.AddComponent<GameOverController>();
            GameOverUI.Set("_UIRoot", ui).Set("_gameOverHeader", Child(ui, "Header", Vector3.zero).AddComponent<Text>())
                .Set("_failureReason", Child(ui, "Reason", Vector3.zero).AddComponent<Text>())
                .Set("OutOfTimeHeaderKey", "GAMEOVER_TIME").Set("OutOfTimeBodyKey", "GAMEOVER_TIME_BODY")
                .Set("OverrunHeaderKey", "GAMEOVER_OVERRUN").Set("OverrunBodyKey", "GAMEOVER_OVERRUN_BODY");
            TryAgainButton = Child(ui, "TryAgain", Vector3.zero).AddComponent<Button>();
            TryAgainButton.onClick.AddListener(GameOverUI.OnTryAgain);
            WarRoomButton = Child(ui, "WarRoom", Vector3.zero).AddComponent<Button>();
            WarRoomButton.onClick.AddListener(GameOverUI.OnReturnToWarRoom);
        }

        public static GameObject Child(GameObject parent, string name, Vector3 localPosition)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = localPosition;
            return go;
        }

        static void ResetStatic(Type type, string field, object value)
        {
            type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
        }
    }
}
