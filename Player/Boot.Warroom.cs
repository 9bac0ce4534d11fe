// The host's part (stand-in for the Unity player's scene and prefab loading), not the game: what the war-room scene
// and the persistent camera scenes hold, from what the game's code looks up.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static partial class Boot
    {
        public const float WarroomIntroTime = 1f;

        static void RegisterWarroom()
        {
            Engine.RegisterScene("WarRoom", WarRoomScene);
            Engine.RegisterScene("PersistentCamera", PersistentCameraScene);
            Engine.RegisterScene("Cardboard_CameraRig", CameraRigScene);
        }

        // The war room: [Content] with the scene helper (the camera's place, the material control volume), the
        // war-room helpers (here without heroes, beacons or trailer) and the tutorial; then its [Gameplay].
        public static void WarRoomScene()
        {
            var content = new GameObject(Constants.Scene.ContentGroupName);
            var scene = content.AddComponent<SceneHelper>();
            scene.CameraParent = Child<Transform>(content, "CameraParent");
            scene.CameraParent.localPosition = new Vector3(0f, 1.6f, 0f);
            scene.MaterialControlVolumeObject = Child<Animator>(content, "MaterialControlVolume").gameObject;
            var lights = Child<CharacterLightController>(content, "Lights").Set("_materialControlVolume", scene.MaterialControlVolumeObject.AddComponent<MeshRenderer>());
            content.AddComponent<WarroomLightManager>().Set("_animator", lights.gameObject.AddComponent<Animator>()).Set("_charLightController", lights);
            content.AddComponent<WarroomEnvironmentHelper>().Set("_levelInteractableGroups", new InteractableGroup[0]);
            var none = new LevelTypeHelper[0];
            content.AddComponent<WarroomLevelBeaconsHelper>().Set("_heroGuyLevels", none).Set("_spaceManLevels", none).Set("_cougarLevels", none)
                .Set("_heroGuyNonVRLevels", none).Set("_spaceManNonVRLevels", none);
            content.AddComponent<Warroom.CharacterHelper>().Set("_characterButtons", new CharSelectionController[0]).Set("_bossDefeatedIcon", new GameObject[0]);
            content.AddComponent<WarroomPlayButtonHelper>().Set("_buttonHelpers", new PlayerCharacterSelectionButtonHelper[0]);
            content.AddComponent<CongratsPanelHelper>().Set("_congratsPanelPrefab", Engine.Prefab("CongratsPanel", p => { }));
            var tutorial = Child<TutorialManagerWarRoom>(content, "Tutorial");
            tutorial.TutorialSteps = new GameObject[0];
            tutorial.Beacons = new InteractableGroup[0];
            tutorial.BoosterFTUE = Child<Transform>(content, "BoosterFTUE").gameObject;
            tutorial.LookAroundFTUEVR = Child<Transform>(tutorial.gameObject, "LookAroundVR").gameObject;
            tutorial.LookAroundFTUEnonVR = Child<Transform>(tutorial.gameObject, "LookAroundNonVR").gameObject;
            foreach (var hint in new[] { tutorial.BoosterFTUE, tutorial.LookAroundFTUEVR, tutorial.LookAroundFTUEnonVR }) hint.SetActive(false);
            tutorial.Set("_characterInteractableGroup", Child<InteractableGroup>(content, "Bios").Set("_interactables", new GameObject[0]));
            WarRoomGameplay();
        }

        // The war room's [Gameplay]: the gameplay manager, colour grading, the war-room audio and the war room's
        // animator (Idle -Next-> Warroom.Intro -intro time-> Warroom.Idle -Outro-> Warroom.Outro), off until the
        // screen enters.
        public static Animator WarRoomGameplay()
        {
            var container = new GameObject(Constants.Scene.GameplayContainerName) { tag = Constants.Scene.Tags.GameplayContainer };
            container.AddComponent<GameplayManager>();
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
        // module, the fade, and the in-game UI with the HUD prefabs.
        public static void PersistentCameraScene()
        {
            var go = new GameObject("PersistentCamera") { tag = "PersistentCamera" };
            go.AddComponent<PersistentCameraManager>();
            go.AddComponent<VRTargetingManager>().Set("_vrInputModule", Child<EventSystem>(go, "VRInputModule"));
            go.AddComponent<MeshRenderer>();
            go.AddComponent<RiftFade>();
            var hud = Engine.Prefab("HUD", p =>
            {
                var panel = p.AddComponent<HG_HUD_MainPanel>().Set("_reticleAnimator", p.AddComponent<Animator>()).Set("_slomoText", Child<Text>(p, "Slomo"))
                    .Set("_rightSegmentEmpty", Child<Transform>(p, "SegmentEmpty").gameObject).Set("_rightSegmentFilled", Child<Transform>(p, "SegmentFilled").gameObject)
                    .Set("_actionTexts", new Text[0]).Set("_clearTexts", new Text[0]).Set("_imagesAffectedByStunEffect", new Image[0]);
                panel.SuperMeter = Child<SuperMeter>(p, "SuperMeter").Set("_superMeterFillImage", Child<Image>(p, "SuperMeterFill"));
            });
            var ui = go.AddComponent<InGameUIManager>().Set("_heroGuyHUDPrefab", hud).Set("_spaceManHUDPrefab", hud).Set("_cougarHUDPrefab", hud)
                .Set("_warRoomHUDPanelPrefab", Engine.Prefab("WarroomHUD", p => p.AddComponent<WarroomHUD_Reticle>().Set("_reticleAnimator", p.AddComponent<Animator>())))
                .Set("_slomoFXGO", Child<Transform>(go, "SlomoFX").gameObject);
            foreach (var parent in new[] { "_GenericHUDParent", "_mainHUDPanelParent", "_warroomHUDPanelParent", "_victoryPanelParent" })
                ui.Set(parent, Child<Transform>(go, parent));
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
