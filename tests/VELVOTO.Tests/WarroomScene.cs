using System;
using System.Reflection;
using Player;
using TorbeDor;
using UnityEngine;

namespace VELVOTO.Tests
{
    // Drives the Player's war room: a fresh world with the game's persistent managers, then the war room entered through
    // its screen transition, and the player's gaze in it.
    internal static class WarroomScene
    {
        public static Animator ScreenAnimator { get { return ScreenManager.Instance.GetComponent<Animator>(); } }

        // A fresh world (no progress, nothing unlocked, the tutorial at the given step; then setup) with the managers
        // up, in the war room's idle state.
        public static void Enter(TutorialManager.GlobalSteps step = TutorialManager.GlobalSteps.Over, Action setup = null)
        {
            Begin(step, setup);
            Return();
        }

        // The same world before the war room is entered: the managers up, or (fromTitle) the Player's boot at the title menu.
        public static void Begin(TutorialManager.GlobalSteps step = TutorialManager.GlobalSteps.Over, Action setup = null, bool fromTitle = false)
        {
            TestHost.Fresh();
            Boot.WarroomAnimator = null;
            PlayerPrefs.SetInt("TUTORIAL_GLOBAL_STEP", (int)step);
            Static(typeof(TutorialManager), "_globalRead", false);
            Static(typeof(WarroomManager), "_currentCharacter", Character.Unknown);
            AudioController.Playing.Clear();
            AudioController.CategoryVolumes.Clear();
            AudioController.Music = null;
            AudioController.MusicPaused = false;
            Parse.ParseObject.Tables.Clear();
            if (setup != null) setup();
            if (!fromTitle)
            {
                TestHost.Managers();
                return;
            }
            TestHost.TitleMenu();
        }

        // To the war room through the screen transition (from the boot or a level); returns in its idle state.
        public static void Return()
        {
            Boot.WarroomAnimator = null;
            ScreenManager.Instance.ReturnToWarRoom();
            if (!Engine.RunUntil(() => Boot.WarroomAnimator != null && Engine.AnimatorStateName(Boot.WarroomAnimator) == "Warroom.Idle", 10f))
                throw new InvalidOperationException("The war room did not reach its idle state");
            Engine.Step();
        }

        public static bool Gaze(Component target, Func<bool> done, float maxSeconds = 3f)
        {
            return LevelScene.GazeUntil(target, done, maxSeconds);
        }

        // Gazes at a hero's button until the war room has that hero.
        public static bool Select(Character who)
        {
            return Gaze(Boot.HeroButtons[who], () => GameplayManager.Instance.GetCurrentCharacter() == who && Boot.HeroButtons[who].IsFullyOpen);
        }

        public static Warroom.LevelInfoMainPanel Panel(LevelTypeHelper beacon) { return beacon.GetComponentInChildren<Warroom.LevelInfoMainPanel>(true); }

        // Gazes at a beacon until its info panel opens.
        public static bool Open(LevelTypeHelper beacon)
        {
            var panel = Panel(beacon);
            return Gaze(panel.Get<Collider>("_levelInfoCollider"), () => panel.Get<bool>("_Showing"));
        }

        public static bool IsSearching { get { return VRTargetingManager.Instance.Get<bool>("_isSearching"); } }

        static void Static(Type type, string field, object value)
        {
            type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
        }
    }
}
