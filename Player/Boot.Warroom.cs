// The host's part (stand-in for the Unity player's scene and prefab loading), not the game: what the war-room scene,
// its beacon prefab and the persistent camera scenes hold, from what the game's code looks up.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static partial class Boot
    {
        public const float WarroomIntroTime = 1f;

        static void RegisterWarroom(SceneScriptableObject data)
        {
            Engine.RegisterScene("WarRoom", WarRoomScene);
            Engine.RegisterScene("PersistentCamera", PersistentCameraScene);
            Engine.RegisterScene("Cardboard_CameraRig", CameraRigScene);
            RegisterLevels(data);
        }

        public static Animator WarroomAnimator;
        public static Dictionary<Character, CharSelectionController> HeroButtons;
        public static Dictionary<Character, LevelTypeHelper[]> Beacons;
        public static TutorialManagerWarRoom Tutorial;
        public static GameObject BioStatue, BoosterStep;
        public static Button PlayButton, PauseButton, JumpButton;
        public static MMT.MobileMovieTexture Movie;
        public static VideoPanelController VideoPanel;
        public static Toggle SettingsButton;
        public static CustomToggle SfxToggle, MusicToggle;

        // The war room: [Content] with the scene helper (the camera's place, the material control volume), the
        // war-room helpers, the hero buttons, each hero's level beacons, the tutorial, the trailer, the settings, the
        // bio statue and the door out; then its [Gameplay]. The player stands at the origin; what can be gazed at
        // stands five metres away at its own bearing (degrees from ahead, clockwise).
        public static void WarRoomScene()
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
            Add<VRPlayerController>(content);

            // The hero buttons, left of the beacons.
            var data = SceneData;
            var heroes = data.CharacterTypes;
            HeroButtons = new Dictionary<Character, CharSelectionController>();
            var buttons = new CharSelectionController[heroes.Count];
            var helpers = new PlayerCharacterSelectionButtonHelper[heroes.Count];
            for (int i = 0; i < heroes.Count; i++)
            {
                var gaze = Gazed<ProgressCallbackInteractable>(content, heroes[i] + "Button", At(-80f + 20f * i));
                var go = gaze.gameObject;
                var fill = Add<Image>(Child(go, "Fill", Vector3.zero));
                var progress = Add<ProgressatorHelper>(go).Set("_fillImage", fill)
                    .Set("_animationCurve", new AnimationCurve()).Set("_thresholdCurve", new AnimationCurve()).Set("_strengthCurve", new AnimationCurve());
                var select = HeroButtons[heroes[i]] = buttons[i] = Add<CharSelectionController>(go).Set("_progressHelper", progress).Set("_fillImage", fill)
                    .Set("_baseImage", Add<Image>(Child(go, "Base", Vector3.zero))).Set("_lockedImage", Child(go, "Locked", Vector3.zero));
                helpers[i] = Add<PlayerCharacterSelectionButtonHelper>(go).Set("_character", heroes[i]).Set("_charSelectionController", select)
                    .Set("_customization", ScriptableObject.CreateInstance<CharacterSelectionCustomizationScriptableObject>());
                gaze.HoverOnCallback.AddListener(select.BeginHover);
                gaze.HoverOffCallback.AddListener(select.EndHover);
                gaze.OnProgressUpdate.AddListener(v => select.FillValue = v);
                gaze.InteractionCallback.AddListener(select.Interaction);
            }
            Add<Warroom.CharacterHelper>(content).Set("_characterButtons", buttons);
            Add<WarroomPlayButtonHelper>(content).Set("_buttonHelpers", helpers);

            // Each hero's level beacons, ahead, in the order of its levels (HeroGuy's and Cougar's from 0 degrees,
            // SpaceMan's from 90); each hero's beacons but the training one form a group. The same beacons serve the
            // VR and the non-VR play.
            Beacons = new Dictionary<Character, LevelTypeHelper[]>();
            var groups = new List<InteractableGroup>();
            for (int h = 0; h < heroes.Count; h++)
            {
                var levels = data.LevelData[h];
                var group = Child(content, heroes[h] + "Levels", Vector3.zero);
                Beacons[heroes[h]] = new LevelTypeHelper[levels.Levels.Count];
                for (int i = 0; i < levels.Levels.Count; i++)
                {
                    var kind = KindOf(levels.Levels[i]);
                    Beacons[heroes[h]][i] = Beacon(kind == ELevelType.TUTORIAL ? content : group, heroes[h], i, kind, levels, (heroes[h] == Character.SpaceMan ? 90f : 0f) + 15f * i);
                }
                groups.Add(Add<InteractableGroup>(group).Set("_interactables", Array.ConvertAll(group.GetComponentsInChildren<LevelInfoCallbackInteractable>(true), b => b.gameObject)));
            }
            Add<WarroomEnvironmentHelper>(content).Set("_levelInteractableGroups", groups.ToArray());
            Add<WarroomLevelBeaconsHelper>(content).Set("_heroGuyLevels", Beacons[Character.HeroGuy]).Set("_spaceManLevels", Beacons[Character.SpaceMan])
                .Set("_cougarLevels", Beacons[Character.Cougar]).Set("_heroGuyNonVRLevels", Beacons[Character.HeroGuy]).Set("_spaceManNonVRLevels", Beacons[Character.SpaceMan]);

            Tutor(content, groups.ToArray());
            Trailer(content);
            Settings(content);
            // The door out, behind the bio statue: gazed for its confirmation time, it leaves for the menu.
            var door = Gazed<InteractableDoor>(content, "Door", At(-150f));
            door.gameObject.AddComponent<Animator>();
            door.ConfirmationTime = 1f;

            WarroomAnimator = WarRoomGameplay();
        }

        // A beacon prefab: LevelTypeHelper; its info (shown by the beacon state) with the gaze target (named after the
        // level), the main panel (texts, stars, play and leaderboard toggles, booster choice) and the leaderboard panel
        // (hidden until its toggle is on).
        static LevelTypeHelper Beacon(GameObject parent, Character who, int id, ELevelType type, SceneLevelInfo levels, float bearing)
        {
            var beacon = Add<LevelTypeHelper>(Child(parent, who + "Beacon" + id, At(bearing)));
            beacon.LevelID = id;
            beacon.CharacterType = who;
            beacon._levelType = type;
            beacon.DisplayingLevelName = levels.LevelsPrettyName[id];
            beacon.BeaconCustomization = ScriptableObject.CreateInstance<LevelBeaconCustomizationScriptableObject>();
            var info = Child(beacon.gameObject, "Info", Vector3.zero);
            info.SetActive(false);
            var controller = Add<LevelInfoController>(info);
            controller.StopGazeCollapseable = Add<VRStopGazeCollapseable>(info).Set("_currentInteractableParent", info);
            var p = Child(info, "Panel", Vector3.zero);
            var panel = Add<Warroom.LevelInfoMainPanel>(p);
            var gaze = Gazed<LevelInfoCallbackInteractable>(info, levels.Levels[id], Vector3.zero);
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
            board.SetActive(false); // shown by its toggle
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
            var trigger = Gazed<CallbackInteractable>(go, "BoosterStep", At(0f, 4f));
            trigger.InteractionCallback.AddListener(() => { Tutorial.OnMustShowBoosterFTUE(Beacons[Character.HeroGuy][0].gameObject); Tutorial.NextStep(); });
            BoosterStep = steps[3] = trigger.gameObject;
            Tutorial.BoosterFTUE = Child(content, "BoosterFTUE", Vector3.zero);
            Tutorial.BoosterFTUE.SetActive(false);
            Tutorial.TutorialSteps = steps;
            Tutorial.Beacons = beaconGroups;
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
            PlayButton = Add<Button>(Child(controls, "PlayTrailer", Vector3.zero));
            PauseButton = Add<Button>(Child(controls, "PauseTrailer", Vector3.zero));
            JumpButton = Add<Button>(Child(controls, "TrailerToStart", Vector3.zero));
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

        // Five metres from the player at a bearing, at eye height.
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

        // The war room's [Gameplay]: colour grading, the war-room audio and the war room's
        // animator (Idle -Next-> Warroom.Intro -intro time-> Warroom.Idle -Outro-> Warroom.Outro), off until the
        // screen enters.
        public static Animator WarRoomGameplay()
        {
            var container = new GameObject(Constants.Scene.GameplayContainerName) { tag = Constants.Scene.Tags.GameplayContainer };
            container.AddComponent<TonemappingManager>();
            container.AddComponent<WarroomAudioManager>().AmbientPosition = container.transform;
            var machine = Child<StateHelper>(container, "StateMachine").Set("_routineRunnerPrefab", Engine.Prefab("RoutineRunner", r => r.AddComponent<RoutineRunner>()));
            var animator = machine.gameObject.AddComponent<Animator>();
            animator.runtimeAnimatorController = new Engine.AnimatorController("Warroom").AddState("Idle")
                .AddState("Warroom.Intro", ScriptableObject.CreateInstance<WarroomIntroState>())
                .AddState("Warroom.Idle", ScriptableObject.CreateInstance<WarroomIdleState>())
                .AddState("Warroom.Outro", ScriptableObject.CreateInstance<WarroomOutroState>())
                .AddTransition("Idle", "Warroom.Intro", "Next").AddTransition("Warroom.Intro", "Warroom.Idle", exitTime: WarroomIntroTime)
                .AddTransition("Warroom.Idle", "Warroom.Outro", "Outro");
            animator.enabled = false;
            return animator;
        }

        // The persistent camera, which a scene's SceneHelper loads: its manager, gaze targeting with the VR input
        // module, the fade, and the in-game UI with the HUD and victory panel prefabs.
        public static void PersistentCameraScene()
        {
            var go = new GameObject("PersistentCamera") { tag = "PersistentCamera" };
            go.AddComponent<PersistentCameraManager>();
            go.AddComponent<VRTargetingManager>().Set("_vrInputModule", Child<EventSystem>(go, "VRInputModule"));
            go.AddComponent<MeshRenderer>();
            go.AddComponent<RiftFade>();
            var hud = Engine.Prefab("HUD", HudPanel);
            var ui = go.AddComponent<InGameUIManager>().Set("_heroGuyHUDPrefab", hud).Set("_spaceManHUDPrefab", hud).Set("_cougarHUDPrefab", hud)
                .Set("_warRoomHUDPanelPrefab", Engine.Prefab("WarroomHUD", p => p.AddComponent<WarroomHUD_Reticle>().Set("_reticleAnimator", p.AddComponent<Animator>())))
                .Set("_victoryPanelPrefab", Engine.Prefab("VictoryPanel", VictoryPanel)).Set("_slomoFXGO", Child<Transform>(go, "SlomoFX").gameObject);
            foreach (var parent in new[] { "_GenericHUDParent", "_mainHUDPanelParent", "_warroomHUDPanelParent", "_victoryPanelParent" })
                ui.Set(parent, Child(go, parent, new Vector3(0f, 0f, 2f)).transform);
        }

        // The VR camera rig, which the persistent camera loads: the viewer and its head camera with the listener.
        public static void CameraRigScene()
        {
            var rig = new GameObject("CameraRig");
            var head = Child<Camera>(rig, "Head");
            head.gameObject.AddComponent<AudioListener>();
            var helper = rig.AddComponent<VRCameraHelper>();
            helper._cardboard = rig.AddComponent<Cardboard>();
            helper.headTransform = head.transform;
            helper.mainCamera = head;
        }
    }
}
