using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Player;
using Screens;
using TorbeDor;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace VELVOTO.Tests
{
    // What the war-room scene and the prefabs it uses hold, with the game's persistent managers around it:
    // ScreenManager (screen states Boot, WarRoom and one per level, with their scenes; Utilities, CALeaderboard);
    // the Player's persistent camera scenes, which the war room's SceneHelper loads; and "WarRoom": [Content] with
    // the war-room helpers, the character buttons, the level beacons, the trailer, the settings and the tutorial;
    // the Player's war-room [Gameplay] with its animator (Idle -Next-> Warroom.Intro -> Warroom.Idle).
    // The player stands at the origin; what can be gazed at stands five metres away at its own bearing.
    internal static class WarroomScene
    {
        public const int Interactables = 8;
        public static readonly Character[] Heroes = { Character.HeroGuy, Character.SpaceMan, Character.Cougar };
        // Per hero: its levels in the scene data and the beacon types (HeroGuy: two levels and the training).
        public static readonly string[][] Levels = { new[] { "HG_Level_01", "HG_Level_02", "HG_Training" }, new[] { "SM_Level_01" }, new[] { "BP_Level_01" } };
        static readonly ELevelType[] HeroGuyTypes = { ELevelType.GAMEPLAY, ELevelType.GAMEPLAY, ELevelType.TUTORIAL };

        public static Animator ScreenAnimator, WarroomAnimator;
        public static Dictionary<Character, CharSelectionController> Buttons;
        public static Dictionary<Character, LevelTypeHelper[]> Beacons;
        public static TutorialManagerWarRoom Tutorial;
        public static GameObject BioStatue, BoosterFTUE, BoosterStep;
        public static Button PlayButton, PauseButton, JumpButton;
        public static MMT.MobileMovieTexture Movie;
        public static VideoPanelController VideoPanel;
        public static Toggle SettingsButton;
        public static CustomToggle SfxToggle, MusicToggle;

        // A fresh world (no progress, nothing unlocked, the tutorial at the given step; then setup) with the managers
        // up, in the war room's idle state.
        public static void Enter(TutorialManager.GlobalSteps step = TutorialManager.GlobalSteps.Over, Action setup = null)
        {
            Begin(step, setup);
            Return();
        }

        // The same world before the war room is entered.
        public static void Begin(TutorialManager.GlobalSteps step = TutorialManager.GlobalSteps.Over, Action setup = null)
        {
            TestHost.Fresh();
            WarroomAnimator = null;
            PlayerPrefs.SetInt("TUTORIAL_GLOBAL_STEP", (int)step);
            Static(typeof(TutorialManager), "_globalRead", false);
            Static(typeof(ATManager), "_isSFXRead", false);
            Static(typeof(ATManager), "_isMusicRead", false);
            Static(typeof(WarroomManager), "_currentCharacter", Character.Unknown);
            Static(typeof(PlayerProgress), "_data", new PlayerProgress.PlayerProgressEntry());
            Static(typeof(LockedContentManager), "_info", new LockedContentManager.TimingInfo());
            Static(typeof(PersistentSingleton<ScreenManager>), "_applicationIsQuitting", false);
            Static(typeof(PersistentSingleton<Utilities>), "_applicationIsQuitting", false);
            AudioController.Playing.Clear();
            AudioController.CategoryVolumes.Clear();
            AudioController.Music = null;
            AudioController.MusicPaused = false;
            Parse.ParseObject.Tables.Clear();
            if (setup != null) setup();

            Engine.SetBuildScenes("Boot", "LoadingScene", "WarRoom", "PersistentCamera", "Cardboard_CameraRig");
            Engine.RegisterScene("WarRoom", Room);
            foreach (var levels in Levels)
                foreach (var level in levels)
                    Engine.RegisterScene(level, () => Level(level));
            Engine.RegisterScene("PersistentCamera", Boot.PersistentCameraScene);
            Engine.RegisterScene("Cardboard_CameraRig", Boot.CameraRigScene);
            Engine.Build(Managers);
        }

        // To the war room through the screen transition (from the boot or a level); returns in its idle state.
        public static void Return()
        {
            WarroomAnimator = null;
            ScreenManager.Instance.ReturnToWarRoom();
            if (!Engine.RunUntil(() => WarroomAnimator != null && Engine.AnimatorStateName(WarroomAnimator) == "Warroom.Idle", 10f))
                throw new InvalidOperationException("The war room did not reach its idle state");
            Engine.Step();
        }

        // The player's head turned to an object (its collider's centre, if it has one).
        public static void Look(Component target)
        {
            var c = target.GetComponent<Collider>();
            var head = PersistentCameraManager.Instance.MainCamera.transform;
            head.rotation = Quaternion.LookRotation((c != null ? c.bounds.center : target.transform.position) - head.position);
        }

        public static bool Gaze(Component target, Func<bool> done, float maxSeconds = 3f)
        {
            return Engine.RunUntil(() => { Look(target); return done(); }, maxSeconds);
        }

        // Gazes at a hero's button until the war room has that hero.
        public static bool Select(Character who)
        {
            return Gaze(Buttons[who], () => GameplayManager.Instance.GetCurrentCharacter() == who && Buttons[who].IsFullyOpen);
        }

        public static Warroom.LevelInfoMainPanel Panel(LevelTypeHelper beacon) { return beacon.GetComponentInChildren<Warroom.LevelInfoMainPanel>(true); }

        // Gazes at a beacon until its info panel opens.
        public static bool Open(LevelTypeHelper beacon)
        {
            var panel = Panel(beacon);
            return Gaze(panel.Get<Collider>("_levelInfoCollider"), () => panel.Get<bool>("_Showing"));
        }

        public static bool IsSearching { get { return VRTargetingManager.Instance.Get<bool>("_isSearching"); } }

        // ---- scenes ----

        static void Managers()
        {
            var go = new GameObject("ScreenManager");
            go.tag = "GameManagers";
            UnityEngine.Object.DontDestroyOnLoad(go);
            ScreenAnimator = go.AddComponent<Animator>();
            var screens = new Engine.AnimatorController("Screens").AddState("Boot")
                .AddState("WarRoom", ScriptableObject.CreateInstance<DefaultGameplayScreen>().Set("_levelName", "WarRoom"))
                .AddTransition(null, "WarRoom", "WarRoom");
            var info = ScriptableObject.CreateInstance<SceneScriptableObject>();
            info.CharacterTypes = new List<Character>(Heroes);
            info.LevelData = new List<SceneLevelInfo>();
            foreach (var levels in Levels)
            {
                var data = new SceneLevelInfo { Levels = new List<string>(levels), LevelsPrettyName = new List<string>(levels), Transitions = new List<string>(), CompletionTimeData = new List<TimingData>() };
                foreach (var level in levels)
                {
                    data.Transitions.Add("Gameplay." + level);
                    data.CompletionTimeData.Add(new TimingData { OneStarTiming = 300, TwoStarTiming = 240, ThreeStarTiming = 180 });
                    screens.AddState("Gameplay." + level, ScriptableObject.CreateInstance<DefaultGameplayScreen>().Set("_levelName", level))
                        .AddTransition(null, "Gameplay." + level, "Gameplay." + level);
                }
                info.LevelData.Add(data);
            }
            ScreenAnimator.runtimeAnimatorController = screens;
            go.AddComponent<ScreenManager>().Set("_animator", ScreenAnimator).Set("_sceneInfo", info);
            go.AddComponent<Utilities>();
            go.AddComponent<CALeaderboard>();
        }

        static void Room()
        {
            var content = new GameObject(Constants.Scene.ContentGroupName);
            var scene = Add<SceneHelper>(content);
            scene.CameraParent = Child(content, "CameraParent", new Vector3(0f, 1.6f, 0f)).transform;
            scene.MaterialControlVolumeObject = Child(content, "MaterialControlVolume", Vector3.zero);
            scene.MaterialControlVolumeObject.AddComponent<Animator>();
            var lights = Child(content, "Lights", Vector3.zero);
            var characterLights = Add<CharacterLightController>(lights).Set("_materialControlVolume", scene.MaterialControlVolumeObject.AddComponent<MeshRenderer>());
            Add<WarroomLightManager>(content).Set("_animator", lights.AddComponent<Animator>()).Set("_charLightController", characterLights);
            Add<CongratsPanelHelper>(content).Set("_congratsPanelPrefab", Engine.Prefab("CongratsPanel", p => { }));

            // The hero buttons, left of the beacons.
            Buttons = new Dictionary<Character, CharSelectionController>();
            var buttons = new CharSelectionController[Heroes.Length];
            var helpers = new PlayerCharacterSelectionButtonHelper[Heroes.Length];
            for (int i = 0; i < Heroes.Length; i++)
            {
                var gaze = Gazed<ProgressCallbackInteractable>(content, Heroes[i] + "Button", At(-80f + 20f * i));
                var go = gaze.gameObject;
                var fill = Add<Image>(Child(go, "Fill", Vector3.zero));
                var progress = Add<ProgressatorHelper>(go).Set("_fillImage", fill)
                    .Set("_animationCurve", new AnimationCurve()).Set("_thresholdCurve", new AnimationCurve()).Set("_strengthCurve", new AnimationCurve());
                var select = Buttons[Heroes[i]] = buttons[i] = Add<CharSelectionController>(go).Set("_progressHelper", progress).Set("_fillImage", fill)
                    .Set("_baseImage", Add<Image>(Child(go, "Base", Vector3.zero))).Set("_lockedImage", Child(go, "Locked", Vector3.zero));
                helpers[i] = Add<PlayerCharacterSelectionButtonHelper>(go).Set("_character", Heroes[i]).Set("_charSelectionController", select)
                    .Set("_customization", ScriptableObject.CreateInstance<CharacterSelectionCustomizationScriptableObject>());
                gaze.HoverOnCallback.AddListener(select.BeginHover);
                gaze.HoverOffCallback.AddListener(select.EndHover);
                gaze.OnProgressUpdate.AddListener(v => select.FillValue = v);
                gaze.InteractionCallback.AddListener(select.Interaction);
            }
            Add<Warroom.CharacterHelper>(content).Set("_characterButtons", buttons);
            Add<WarroomPlayButtonHelper>(content).Set("_buttonHelpers", helpers);

            // The level beacons, ahead: HeroGuy's two levels (in the tutorial's beacon group), its training, then one
            // level each for SpaceMan and Cougar (in a second group).
            Beacons = new Dictionary<Character, LevelTypeHelper[]>();
            var groups = new[] { Child(content, "HeroGuyLevels", Vector3.zero), Child(content, "OtherLevels", Vector3.zero) };
            var heroGuy = Beacons[Character.HeroGuy] = new LevelTypeHelper[3];
            for (int i = 0; i < 3; i++) heroGuy[i] = Beacon(i < 2 ? groups[0] : content, Character.HeroGuy, i, HeroGuyTypes[i], 20f * i);
            Beacons[Character.SpaceMan] = new[] { Beacon(groups[1], Character.SpaceMan, 0, ELevelType.GAMEPLAY, 60f) };
            Beacons[Character.Cougar] = new[] { Beacon(groups[1], Character.Cougar, 0, ELevelType.GAMEPLAY, 80f) };
            var levelGroups = Array.ConvertAll(groups, g => Add<InteractableGroup>(g).Set("_interactables", Array.ConvertAll(g.GetComponentsInChildren<LevelInfoCallbackInteractable>(true), b => b.gameObject)));
            Add<WarroomEnvironmentHelper>(content).Set("_levelInteractableGroups", levelGroups);
            Add<WarroomLevelBeaconsHelper>(content).Set("_heroGuyLevels", heroGuy).Set("_spaceManLevels", Beacons[Character.SpaceMan]).Set("_cougarLevels", Beacons[Character.Cougar]);

            Tutor(content, levelGroups);
            Trailer(content);
            Settings(content);

            WarroomAnimator = Boot.WarRoomGameplay();
        }

        // A level scene as far as the war room's jobs reach it: its gameplay container (the training level's with
        // its tutorial manager).
        static void Level(string name)
        {
            var container = new GameObject(Constants.Scene.GameplayContainerName);
            container.tag = "GameplayContainer";
            Add<GameplayManager>(container);
            container.AddComponent<Animator>().enabled = false;
            if (name == "HG_Training") Add<TutorialManagerTrainingLevel>(container);
        }

        // A beacon prefab: LevelTypeHelper; its info (shown by the beacon state) with the gaze target, the main
        // panel (texts, stars, play and leaderboard toggles, booster choice) and the leaderboard panel.
        static LevelTypeHelper Beacon(GameObject parent, Character who, int id, ELevelType type, float bearing)
        {
            var beacon = Add<LevelTypeHelper>(Child(parent, who + "Beacon" + id, At(bearing)));
            beacon.LevelID = id;
            beacon.CharacterType = who;
            beacon._levelType = type;
            beacon.DisplayingLevelName = Levels[(int)who - 1][id];
            beacon.BeaconCustomization = ScriptableObject.CreateInstance<LevelBeaconCustomizationScriptableObject>();
            var info = Child(beacon.gameObject, "Info", Vector3.zero);
            info.SetActive(false);
            var controller = Add<LevelInfoController>(info);
            controller.StopGazeCollapseable = Add<VRStopGazeCollapseable>(info).Set("_currentInteractableParent", info);
            var p = Child(info, "Panel", Vector3.zero);
            var panel = Add<Warroom.LevelInfoMainPanel>(p);
            var gaze = Gazed<LevelInfoCallbackInteractable>(info, "Gaze", Vector3.zero);
            gaze.HoverOnCallback.AddListener(panel.HoverOn);
            gaze.HoverOffCallback.AddListener(panel.HoverOff);
            gaze.OnProgressUpdate.AddListener(panel.SetMainFillProgress);
            gaze.InteractionCallback.AddListener(controller.Show);
            foreach (var text in new[] { "_levelNumberText", "_levelTime", "_foundTokensCountText", "_bestTimeText", "_totalTokensCountText" })
                panel.Set(text, Add<Text>(Child(p, text, Vector3.zero)));
            foreach (var part in new[] { "_bioTokenIcon", "_lockedImage", "_lockedHelpText", "_scanProductToUnlockText", "_alertIcon", "_ratingPanelBG" })
                panel.Set(part, Child(p, part, Vector3.zero));
            var stars = new GameObject[3];
            for (int i = 0; i < 3; i++) stars[i] = Child(p, "Star" + i, Vector3.zero);
            var play = NewToggle(p, "Play");
            var leaderboard = NewToggle(p, "Leaderboard");
            play.onValueChanged.AddListener(panel.OnPlayButton);
            leaderboard.onValueChanged.AddListener(panel.OnLeaderboardButton);
            leaderboard.onValueChanged.AddListener(controller.SetLeaderboardPanelVisibility);
            Add<Button>(Child(p, "UseBooster", Vector3.zero)).onClick.AddListener(() => panel.OnPowerUpUsage(true));
            Add<Button>(Child(p, "NoBooster", Vector3.zero)).onClick.AddListener(() => panel.OnPowerUpUsage(false));
            panel.Set("_levelInfoCollider", gaze.GetComponent<Collider>()).Set("_mainCollider", p.AddComponent<BoxCollider>()).Set("_animator", p.AddComponent<Animator>())
                .Set("_infoController", controller).Set("_starHelper", Add<LevelInfoStarHelper>(p).Set("_Stars", stars))
                .Set("_mainFillImage", Add<Image>(Child(p, "MainFill", Vector3.zero))).Set("_mainIconTarget", Add<Image>(Child(p, "Icon", Vector3.zero)))
                .Set("_levelInfo", Add<CanvasGroup>(Child(p, "LevelInfo", Vector3.zero))).Set("_playButton", play).Set("_leaderboardButton", leaderboard);

            var board = Child(info, "Leaderboard", Vector3.zero);
            Text[] ranks = new Text[5], times = new Text[5];
            var icons = new Image[5];
            for (int i = 0; i < 5; i++)
            {
                var row = Child(board, "Row" + i, Vector3.zero);
                ranks[i] = Add<Text>(Child(row, "Rank", Vector3.zero));
                times[i] = Add<Text>(Child(row, "Time", Vector3.zero));
                icons[i] = Add<Image>(Child(row, "Booster", Vector3.zero));
            }
            var boardPanel = Add<Warroom.LevelInfoLeaderboardPanel>(board).Set("_leaderboard", Add<CanvasGroup>(board)).Set("_currentRank", Add<Text>(Child(board, "YourRank", Vector3.zero)))
                .Set("_rankHelper", Add<Warroom.LevelInfoRankHelper>(board).Set("_ranks", ranks).Set("_times", times).Set("_icons", icons));
            controller.Set("_beaconAnimator", info.AddComponent<Animator>()).Set("_mainPanel", panel).Set("_leaderboardPanel", boardPanel)
                .Set("_powerupConfirmPanel", Add<Warroom.PowerUpConfirmationPanel>(Child(info, "PowerUp", Vector3.zero)));
            return beacon;
        }

        // The war-room tutorial: its steps (the last one a gaze target before HeroGuy's first beacon that shows the
        // booster hint there), the look-around hints, the beacon groups it hides, the bio statue it keeps off.
        static void Tutor(GameObject content, InteractableGroup[] beaconGroups)
        {
            // The bio statues' group wakes before the tutorial (which turns it off in its Awake): the group's Awake
            // takes the statue's layer then as the layer to give back.
            BioStatue = Gazed<Warroom.CharacterInteractable>(content, "BioStatue", At(-120f)).gameObject;
            var bios = Add<InteractableGroup>(Child(content, "Bios", Vector3.zero)).Set("_interactables", new[] { BioStatue });
            var go = Child(content, "Tutorial", Vector3.zero);
            Tutorial = Add<TutorialManagerWarRoom>(go);
            var steps = new GameObject[4];
            for (int i = 0; i < 3; i++) steps[i] = Child(go, "Step" + i, Vector3.zero);
            var trigger = Gazed<CallbackInteractable>(go, "Step3", At(0f, 4f));
            trigger.InteractionCallback.AddListener(() => { Tutorial.OnMustShowBoosterFTUE(Beacons[Character.HeroGuy][0].gameObject); Tutorial.NextStep(); });
            BoosterStep = steps[3] = trigger.gameObject;
            BoosterFTUE = Child(content, "BoosterFTUE", Vector3.zero);
            BoosterFTUE.SetActive(false);
            Tutorial.TutorialSteps = steps;
            Tutorial.Beacons = beaconGroups;
            Tutorial.BoosterFTUE = BoosterFTUE;
            Tutorial.LookAroundFTUEVR = Child(go, "LookAroundVR", Vector3.zero);
            Tutorial.LookAroundFTUEnonVR = Child(go, "LookAroundNonVR", Vector3.zero);
            Tutorial.LookAroundFTUEVR.SetActive(false);
            Tutorial.LookAroundFTUEnonVR.SetActive(false);
            Tutorial.Set("_characterInteractableGroup", bios);
        }

        // The trailer, behind the player: the video panel with its movie screen, the gallery, the control buttons
        // (their animator's clips call back at their end) and the dimmer.
        static void Trailer(GameObject content)
        {
            var go = Child(content, "Trailer", At(180f));
            var videoPanel = Child(go, "VideoPanel", Vector3.zero);
            var screen = Child(videoPanel, "Screen", Vector3.zero);
            screen.SetActive(false);
            Movie = Add<MMT.MobileMovieTexture>(screen);
            Movie.Length = 90;
            screen.AddComponent<AudioSource>();
            var screenController = Add<WarroomScreenController>(screen);
            VideoPanel = Add<VideoPanelController>(videoPanel).Set("_screen", screen);
            var gallery = Child(go, "Gallery", Vector3.zero);
            gallery.SetActive(false);
            var galleryController = Add<WallpaperGalleryController>(gallery).Set("_animator", gallery.AddComponent<Animator>());
            var controls = Child(go, "Controls", Vector3.zero);
            controls.AddComponent<CanvasGroup>();
            var buttonAnimator = controls.AddComponent<Animator>();
            buttonAnimator.runtimeAnimatorController = new Engine.AnimatorController("TrailerButtons").AddState("Idle").AddState("Play", 0.5f)
                .AddTransition(null, "Play", "Play").AddTransition("Play", "Idle", null, 0.5f).AddEvent("Play", 0.5f, "OnMoviePlayButtonAnimationCompleted");
            PlayButton = Add<Button>(Child(controls, "Play", Vector3.zero));
            PauseButton = Add<Button>(Child(controls, "Pause", Vector3.zero));
            JumpButton = Add<Button>(Child(controls, "JumpToStart", Vector3.zero));
            var buttons = Add<GalleryButtonControl>(controls).Set("_buttonAnimator", buttonAnimator).Set("_playButton", PlayButton).Set("_jumpToStartButton", JumpButton)
                .Set("_galleryButton", Add<Button>(Child(controls, "Gallery", Vector3.zero))).Set("_playPauseButton", PauseButton.gameObject);
            var trailer = Add<ExtraContentController>(go).Set("_galleryController", galleryController).Set("_screenController", screenController)
                .Set("_galleryButtonControl", buttons).Set("_screenDimmer", Add<CanvasGroup>(Child(go, "Dimmer", Vector3.zero)))
                .Set("_videoPanelController", VideoPanel).Set("_GalleryBG", Child(go, "GalleryBG", Vector3.zero));
            PlayButton.onClick.AddListener(trailer.OnPlayButton);
            PauseButton.onClick.AddListener(trailer.OnPauseButton);
            JumpButton.onClick.AddListener(trailer.OnJumpToStart);
        }

        // The settings: its button, the dropdown with the SFX and music toggles (its show and hide clips call back
        // at their end) and the gaze-collapse timer.
        static void Settings(GameObject content)
        {
            var go = Child(content, "Settings", Vector3.zero);
            SettingsButton = Add<Toggle>(Child(go, "SettingsButton", Vector3.zero));
            var dropdown = Child(go, "Dropdown", Vector3.zero);
            SfxToggle = NewToggle(dropdown, "SFX");
            MusicToggle = NewToggle(dropdown, "Music");
            var animator = dropdown.AddComponent<Animator>();
            animator.runtimeAnimatorController = new Engine.AnimatorController("Settings").AddState("Hidden").AddState("Show", 0.3f).AddState("Hide", 0.3f)
                .AddTransition(null, "Show", "Show").AddTransition(null, "Hide", "Hide").AddTransition("Hide", "Hidden", null, 0.3f)
                .AddEvent("Show", 0.3f, "OnShowAnimationFinished_internal").AddEvent("Hide", 0.3f, "OnHideAnimationFinished_internal");
            var panel = Add<Warroom.SettingsMainPanel>(dropdown).Set("_settingButton", SettingsButton).Set("_sfxButton", SfxToggle.gameObject).Set("_musicButton", MusicToggle.gameObject)
                .Set("_sfxToggle", SfxToggle).Set("_musicToggle", MusicToggle).Set("_animator", animator);
            var settings = Add<Warroom.SettingsController>(go).Set("_stopGazeCollapseable", Add<VRStopGazeCollapseable>(go).Set("_currentInteractableParent", go))
                .Set("_settingsPanel", panel).Set("_sfxToggle", SfxToggle).Set("_musicToggle", MusicToggle);
            SettingsButton.onValueChanged.AddListener(on => settings.OnSettingsButton());
            SfxToggle.onValueChanged.AddListener(settings.OnSFXButton);
            MusicToggle.onValueChanged.AddListener(settings.OnMusicButton);
        }

        // ---- parts ----

        // Five metres from the player at a bearing (degrees from ahead, clockwise), at eye height.
        static Vector3 At(float bearing, float distance = 5f)
        {
            return Quaternion.Euler(0f, bearing, 0f) * new Vector3(0f, 0f, distance) + new Vector3(0f, 1.6f, 0f);
        }

        // A gaze target: a one-metre box on the Interactables layer.
        static T Gazed<T>(GameObject parent, string name, Vector3 position) where T : BaseInteractableObject
        {
            var go = Child(parent, name, position);
            go.layer = Interactables;
            go.AddComponent<BoxCollider>();
            return Add<T>(go);
        }

        static CustomToggle NewToggle(GameObject parent, string name)
        {
            var toggle = Add<CustomToggle>(Child(parent, name, Vector3.zero));
            toggle.ImageChange = Add<Image>(toggle.gameObject);
            return toggle;
        }

        public static GameObject Child(GameObject parent, string name, Vector3 localPosition)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = localPosition;
            return go;
        }

        // A component as a scene holds it: its serialized arrays, lists and events are empty, never null.
        static T Add<T>(GameObject go) where T : Component
        {
            var c = go.AddComponent<T>();
            for (var t = typeof(T); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized;
                    if (!serialized || f.GetValue(c) != null) continue;
                    if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (typeof(UnityEventBase).IsAssignableFrom(f.FieldType) || typeof(IList).IsAssignableFrom(f.FieldType)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
            return c;
        }

        static void Static(Type type, string field, object value)
        {
            type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
        }
    }
}
