// The host's part (stand-in for the Unity player's scene and prefab loading), not the game: what a level scene, the
// game-over scene and the level's prefabs hold, from what the game's code looks up. A level of the scene data gets one
// plain layout per kind (its name tells the kind, as the game's own checks read it).
using System;
using System.Collections.Generic;
using System.Linq;
using Navigation.Waypoints;
using Screens;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace Player
{
    // One area of a level, in the order the player reaches them. Waves == null: a plain travel point.
    public sealed class AreaSpec
    {
        public float ClearingTime = 60f;                        // TimeForClearingActionArea, every difficulty
        public float[][] Waves = { new[] { 0.5f, 1f } };        // per wave, the spawn times of its enemies
        public Func<GameObject> Enemy = Boot.Henchman;          // enemy prefab of the waves
        public BaseStateMachineBehaviour State;                 // the area's animator state (ActionAreaID is set)
    }

    public sealed class LevelSpec
    {
        public string Name = "SpaceMan_Level_01";               // a level of the scene data
        public Character Character = Character.SpaceMan;        // the scene's default character
        public AreaSpec[] Areas = { new AreaSpec() };
        public Action<GameObject> Content;                      // more objects of the level, under [Content]
    }

    public static partial class Boot
    {
        public const int Interactables = 8;
        public static Animator LevelAnimator;
        public static List<ActionAreaNavPoint> Points;           // start, areas..., exit
        public static HiddenCollectibleInteractable[] Tokens;
        public static GameOverController GameOverUI;

        // The bios the statues show, unlocked in turn by the levels of HeroGuy and SpaceMan.
        static readonly ECharacterBios[] Bios = { ECharacterBios.WinterSoldier, ECharacterBios.ScarletWitch, ECharacterBios.Falcon,
            ECharacterBios.BlackPanther, ECharacterBios.BlackWidow, ECharacterBios.WarMachine };

        public static SceneScriptableObject SceneData { get { return Resources.Load<SceneScriptableObject>("SceneData"); } }

        public static ELevelType KindOf(string level)
        {
            return level.Contains("Training") ? ELevelType.TUTORIAL : level.Contains("BossFight") ? ELevelType.BOSS
                : level.Contains("SecretLevel") ? ELevelType.SECRET : ELevelType.GAMEPLAY;
        }

        // Each level's screen state: its scene, the level unlocked after it (the next gameplay or boss level of the
        // same hero), the bio its tokens unlock, whether it is a boss level.
        static void AddLevelScreens(Engine.AnimatorController c, SceneScriptableObject data)
        {
            int bio = 0;
            for (int h = 0; h < data.LevelData.Count; h++)
            {
                var l = data.LevelData[h];
                for (int i = l.Levels.Count - 1; i >= 0; i--)
                {
                    var kind = KindOf(l.Levels[i]);
                    var next = i + 1 < l.Levels.Count && KindOf(l.Levels[i + 1]) <= ELevelType.BOSS ? l.Levels[i + 1] : "";
                    var screen = ScriptableObject.CreateInstance<DefaultGameplayScreen>().Set("_levelName", l.Levels[i]);
                    screen.NextLevelName = kind <= ELevelType.BOSS ? next : "";
                    screen.IsBossLevel = kind == ELevelType.BOSS;
                    screen.UnlockableBIO = kind == ELevelType.GAMEPLAY && data.CharacterTypes[h] != Character.Cougar && bio < Bios.Length ? Bios[bio++] : ECharacterBios.Unknown;
                    c.AddState(l.Levels[i], screen).AddTransition(null, l.Levels[i], l.Transitions[i]);
                    if (screen.NextLevelName != "") c.AddTransition(l.Levels[i], next, "NextLevel");
                }
            }
        }

        // Registers every level of the scene data with its plain layout.
        static void RegisterLevels(SceneScriptableObject data)
        {
            foreach (var level in data.LevelData.SelectMany(l => l.Levels))
            {
                var spec = LevelFor(level, data);
                Engine.RegisterScene(level, () => Level(spec));
            }
            Engine.RegisterScene("GameOver", GameOverScene);
        }

        // The plain layout of a level's kind: a travel point, then areas with waves of henchmen; a boss level, the boss
        // of its hero in two encounters, then the door; the training level, its goals at one travel point.
        public static LevelSpec LevelFor(string name, SceneScriptableObject data = null)
        {
            data = data ?? SceneData;
            var spec = new LevelSpec { Name = name, Character = data.CharacterTypes[data.LevelData.FindIndex(l => l.Levels.Contains(name))] };
            switch (KindOf(name))
            {
                case ELevelType.BOSS: return BossLevel(spec);
                case ELevelType.TUTORIAL: return TrainingLevel(spec);
            }
            spec.Areas = new[] { new AreaSpec { Waves = null }, new AreaSpec(), new AreaSpec { Waves = new[] { new[] { 0.5f, 1f, 1.5f }, new[] { 0.5f, 1f }, new[] { 0.5f, 1f } } } };
            return spec;
        }

        // A boss level: the hero's boss in its two encounters (it flees the first, dies in the second), each area's
        // arena a waypoint set whose navigation helper holds the jump-back, retreat and ranged positions (and
        // Bossanova's barrel groups), and the door the boss breaks.
        static LevelSpec BossLevel(LevelSpec spec)
        {
            bool bossanova = spec.Character == Character.HeroGuy;
            Func<BossPhases, Func<GameObject>> boss = bossanova ? Boss<BossanovaEnemy> : spec.Character == Character.SpaceMan ? Boss<SpaceManEnemy> : (Func<BossPhases, Func<GameObject>>)Boss<HeroGuyEnemy>;
            Func<BaseStateMachineBehaviour> first = () => bossanova ? ScriptableObject.CreateInstance<BossanovaEncounterActionAreaStateController>() : ScriptableObject.CreateInstance<SpaceManHeroGuyEncounterActionAreaStateController>();
            Func<BaseStateMachineBehaviour> last = () => bossanova ? ScriptableObject.CreateInstance<SMBossLevelFirstBossEncounterActionAreaStateController>() : ScriptableObject.CreateInstance<SpaceManHeroGuyEncounterActionAreaStateController>();
            spec.Areas = new[]
            {
                new AreaSpec { Waves = new[] { new[] { 0f } }, Enemy = boss(bossanova ? BossPhases.PhaseOne : BossPhases.PhaseTwo), State = first() },
                new AreaSpec { Waves = new[] { new[] { 0f } }, Enemy = boss(bossanova ? BossPhases.PhaseTwo : BossPhases.PhaseThree), State = last() }
            };
            spec.Content = content =>
            {
                foreach (var name in new[] { "Area1", "Area2" })
                {
                    var area = content.transform.Find(name);
                    area.Find("Spawn").localPosition = new Vector3(0f, 0f, 10f);
                    area.GetComponent<ActionArea>().Waves[0]._waypointSets[0] = Arena(area, bossanova);
                }
                var door = Child(content, "Door", new Vector3(0f, 0f, 32f));
                var animator = door.AddComponent<Animator>();
                animator.runtimeAnimatorController = new Engine.AnimatorController("Door").AddState("Closed").AddState("Destroy", 1f)
                    .AddTransition(null, "Destroy", "Destroy").AddEvent("Destroy", 0.5f, "OnDoorDestroyed");
                door.AddComponent<BossLevelDoorController>().Set("_animator", animator).Set("_collider", door.AddComponent<BoxCollider>()).Destination = door.transform;
            };
            return spec;
        }

        static WaypointSet Arena(Transform area, bool barrels)
        {
            var go = Child(area.parent.gameObject, "Arena", area.localPosition);
            var set = go.AddComponent<WaypointSet>();
            foreach (var z in new[] { 13f, 9f, 5f }) set.AddWaypoint(new Waypoint { localPosition = new Vector3(0f, 0f, z) });
            Func<string, Vector3, Transform> at = (name, p) => Child(go, name, p).transform;
            BossFightNavigationHelperBase helper;
            if (barrels)
            {
                var nav = go.AddComponent<BossFightNavigationHelper>();
                nav.barrelSpawners = new[] { -3f, 3f }.Select(x =>
                {
                    var group = Child(go, "Barrels", new Vector3(x, 0f, 9f)).AddComponent<ObjectSpawner>();
                    group.objects = new[] { 0, 1, 2, 3 }.Select(i => new ObjectData { parentTransform = at("Barrel", new Vector3(x, 1f, 10f + i)), objectPrefab = Grenade() }).ToArray();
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

        // The training level: at its travel point a dummy and a switch (showing a marker), and the tutorial with one
        // step per goal (nav point, kill, the super power lesson, interaction, object enabled); the last opens the way
        // on. The lesson keeps the power meter full until the hero's super power button is used.
        static LevelSpec TrainingLevel(LevelSpec spec)
        {
            spec.Areas = new[] { new AreaSpec { Waves = null, State = ScriptableObject.CreateInstance<TutorialNavPointStateBehaviour>() } };
            spec.Content = content =>
            {
                var at = Points[1].transform.position;
                var dummy = Enemy<DummyNoPowerEnemy>(Child(content, "Dummy", at + new Vector3(-2f, 0f, 1f)));
                var spin = dummy.gameObject.AddComponent<SimpleRotatorCurved>();
                spin.enabled = false;
                dummy.Set("_animScript", spin);

                var marker = Child(content, "Marker", at);
                marker.AddComponent<TutorialGameObjectEnabledDispatch>();
                marker.SetActive(false);
                var button = Point<CallbackInteractable>(content, "Switch", at + new Vector3(2f, 0f, 1f));
                button.ConfirmationTime = 0.5f;
                button.InteractionCallback.AddListener(() => marker.SetActive(true));

                var go = Child(content, "Tutorial", Vector3.zero);
                var tutorial = go.AddComponent<TutorialManagerTrainingLevel>();
                var nav = ScriptableObject.CreateInstance<TutorialGoalNavPoint>();
                nav.NavID = 1;
                var interact = ScriptableObject.CreateInstance<TutorialGoalInteractWith>();
                interact.Targets = new List<BaseInteractableObject> { button };
                var enabled = ScriptableObject.CreateInstance<TutorialGoalGameObjectEnabled>();
                enabled.Targets = new[] { marker };
                var power = ScriptableObject.CreateInstance<TutorialGoalInteractWith>();
                var goals = new GoalItem[] { nav, ScriptableObject.CreateInstance<TutorialGoalKillCount>(), power, interact, enabled };
                var steps = new GoalCollectionListener[goals.Length];
                for (int i = 0; i < goals.Length; i++)
                {
                    steps[i] = Child(go, "Step" + i, Vector3.zero).AddComponent<GoalCollectionListener>();
                    steps[i].Goals.Add(goals[i]);
                    steps[i].OnCompletedEvent.AddListener(tutorial.NextStep);
                }
                tutorial.TutorialSteps = Array.ConvertAll(steps, s => s.gameObject);
                steps[1].OnCompletedEvent.AddListener(() =>
                {
                    power.Targets = new List<BaseInteractableObject> { PlayerController.Instance.GetComponentInChildren<CallbackInteractable>(true) };
                    tutorial.PowerMeterStart();
                });
                steps[2].OnCompletedEvent.AddListener(tutorial.StopSuperPowerOnPlayer);
                steps[4].OnCompletedEvent.AddListener(tutorial.ProceedToNextActionArea);
            };
            return spec;
        }

        // ---- the level scene ----

        // [Content] with its travel points (index 0 the start, then one per area, then the exit, whose showing calls
        // GameplayManager.Victory), waves and hidden tokens; [Gameplay] with the time controller, tonemapping, audio
        // manager and the level animator (Idle -Next-> Intro -Next-> Area1 -Next-> ... ; Outro on "Outro").
        // Area i stands at (0, 0, 20 i), facing +z; its enemies spawn two metres ahead of it.
        public static void Level(LevelSpec spec)
        {
            var content = new GameObject(Constants.Scene.ContentGroupName);
            var helper = content.AddComponent<GameplayHelper>();
            var sceneHelper = content.AddComponent<SceneHelper>();
            sceneHelper.DefaultSceneCharacter = spec.Character;
            sceneHelper.CameraParent = Child(content, "SceneCamera", new Vector3(0f, 1.6f, 0f)).transform;

            var container = new GameObject(Constants.Scene.GameplayContainerName) { tag = Constants.Scene.Tags.GameplayContainer };
            container.AddComponent<TimeController>().sloMoFactorCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0.25f));
            container.AddComponent<TonemappingManager>();
            var audio = container.AddComponent<GameplayAudioManager>().Set("_mixer", new AudioMixer());
            audio.PeaceMusicID = "Music_Peace";
            audio.ActionMusicID = "Music_Action";
            audio.AmbientSfxID = "Amb_Level";

            var controller = new Engine.AnimatorController("Level").AddState("Idle").AddState("Intro", ScriptableObject.CreateInstance<GameplayIntroState>())
                .AddState("Outro", ScriptableObject.CreateInstance<GameplayOutroState>()).AddTransition("Idle", "Intro", "Next").AddTransition(null, "Outro", "Outro");
            Points = new List<ActionAreaNavPoint> { Point<ActionAreaNavPoint>(content, "Start", Vector3.zero) };
            string previous = "Intro";
            for (int i = 1; i <= spec.Areas.Length; i++)
            {
                var area = spec.Areas[i - 1];
                var pos = new Vector3(0f, 0f, 20f * i);
                ActionAreaNavPoint point;
                if (area.Waves == null)
                    point = Point<ActionAreaNavPoint>(content, "Point" + i, pos);
                else
                {
                    var action = Point<ActionArea>(content, "Area" + i, pos);
                    action.TimeForClearingActionArea = new[] { area.ClearingTime, area.ClearingTime, area.ClearingTime };
                    var spawn = Child(action.gameObject, "Spawn", new Vector3(0f, 0f, 2f)).transform;
                    spawn.rotation = Quaternion.Euler(0f, 180f, 0f);
                    var prefab = area.Enemy();
                    action.Waves = Array.ConvertAll(area.Waves, times => new WaveInformation
                    {
                        WaveLabel = "Wave", _spawnTransforms = new[] { spawn }, _waypointSets = new Navigation.Waypoints.WaypointSet[1],
                        _enemyPrefabs = new[] { prefab }, _shootingPositions = new ShootingPosition[1], _time = times, _lut = new EnemyLUT[times.Length]
                    });
                    point = action;
                }
                var state = area.State ?? (area.Waves == null ? (BaseStateMachineBehaviour)ScriptableObject.CreateInstance<NavPointStateBehaviour>() : ScriptableObject.CreateInstance<GameplayActionAreaStateController>());
                state.Set("ActionAreaID", i);
                controller.AddState("Area" + i, state).AddTransition(previous, "Area" + i, "Next");
                previous = "Area" + i;
                Points[i - 1].Destinations.Add(point);
                Points.Add(point);
            }
            var exit = Point<ActionAreaNavPoint>(content, "Exit", new Vector3(0f, 0f, 20f * (spec.Areas.Length + 1)));
            exit.gameObject.AddComponent<MonoBehaviourCallbacks>().OnEnableEvent.AddListener(() => GameplayManager.Instance.Victory());
            exit.gameObject.SetActive(false);
            Points[Points.Count - 1].Destinations.Add(exit);
            helper.ActionAreas = new List<ActionAreaNavPoint>(Points);
            Points.Add(exit);

            Tokens = new HiddenCollectibleInteractable[3];
            for (int i = 0; i < 3; i++)
                Tokens[i] = Point<HiddenCollectibleInteractable>(content, "Token" + i, new Vector3(4f * (i - 1), 0f, -5f)).Set("TokenID", i);
            content.AddComponent<TokensHelper>().Set("_tokens", Array.ConvertAll(Tokens, t => t.gameObject));
            if (spec.Content != null) spec.Content(content);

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

        // The game-over scene: its camera place and the controller with the reason texts and the two buttons.
        public static void GameOverScene()
        {
            var go = new GameObject("GameOver");
            go.AddComponent<SceneHelper>().CameraParent = go.transform;
            var ui = Child(go, "UI", Vector3.zero);
            GameOverUI = go.AddComponent<GameOverController>();
            GameOverUI.Set("_UIRoot", ui).Set("_gameOverHeader", Child(ui, "Header", Vector3.zero).AddComponent<Text>())
                .Set("_failureReason", Child(ui, "Reason", Vector3.zero).AddComponent<Text>())
                .Set("OutOfTimeHeaderKey", "GAMEOVER_TIME").Set("OutOfTimeBodyKey", "GAMEOVER_TIME_BODY")
                .Set("OverrunHeaderKey", "GAMEOVER_OVERRUN").Set("OverrunBodyKey", "GAMEOVER_OVERRUN_BODY");
            Child(ui, "TryAgain", Vector3.zero).AddComponent<Button>().onClick.AddListener(GameOverUI.OnTryAgain);
            Child(ui, "WarRoom", Vector3.zero).AddComponent<Button>().onClick.AddListener(GameOverUI.OnReturnToWarRoom);
        }

        // ---- the in-game UI prefabs of the persistent camera ----

        static void HudPanel(GameObject p)
        {
            var panel = p.AddComponent<HG_HUD_MainPanel>();
            panel.Set("_reticleAnimator", p.AddComponent<Animator>()).Set("_gameText", Child<Text>(p, "Time")).Set("_slomoText", Child<Text>(p, "Slomo"))
                .Set("_actionTexts", new Text[0]).Set("_clearTexts", new Text[0]).Set("_imagesAffectedByStunEffect", new Image[0]);
            panel.SuperMeter = Child<SuperMeter>(p, "SuperMeter").Set("_superMeterFillImage", Child<Image>(p, "Fill"));
            var tokens = new GameObject[3];
            for (int i = 0; i < 3; i++) tokens[i] = Child(p, "Token" + i, Vector3.zero);
            panel.Set("_collectibleHelper", Child<CollectibleHelper>(p, "Collectibles").Set("_activeCollectibles", tokens));
            panel.Set("_rightSegmentEmpty", Child(p, "SegmentEmpty", Vector3.zero)).Set("_rightSegmentFilled", Child(p, "SegmentFilled", Vector3.zero));
        }

        static void VictoryPanel(GameObject p)
        {
            var panel = p.AddComponent<VictoryPanel>();
            panel.Set("_animator", p.AddComponent<Animator>());
            foreach (var text in new[] { "_itemsCollectedText", "_levelTimeText", "_unlockedBIOText", "_unlockedLevelText", "_titleText", "_accessText" })
                panel.Set(text, Child<Text>(p, text));
            var stars = new GameObject[3];
            for (int i = 0; i < 3; i++) stars[i] = Child(p, "Star" + i, Vector3.zero);
            panel.Set("_starHelper", Child<LevelInfoStarHelper>(p, "Stars").Set("_Stars", stars));
            panel.Set("_newRecordGroup", Child(p, "NewRecord", Vector3.zero)).Set("_tokenBG", Child(p, "TokenBG", Vector3.zero));
            // Its buttons, as the panel's click listeners call them.
            foreach (var b in new[] { "ReturnToWarroom", "ContinueToNextLevel", "RestartLevel" })
                Engine.AddPersistentListener(Child<Button>(p, b).onClick, panel, "On" + b);
        }

        public static GameObject Child(GameObject parent, string name, Vector3 localPosition)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = localPosition;
            return go;
        }
    }
}
