using System;
using System.Reflection;
using Player;
using TorbeDor;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace VELVOTO.Tests
{
    // Drives a level of the Player's build: a fresh world with the managers and the persistent camera up, the level's
    // scene (the Player's layout for its kind, or the given one), then the player's gaze through it.
    internal static class LevelScene
    {
        public static ActionAreaNavPoint Exit { get { return Boot.Points[Boot.Points.Count - 1]; } }
        public static Animator ScreenAnimator { get { return ScreenManager.Instance.GetComponent<Animator>(); } }

        // A hero's "Level 1" in the scene data.
        public static string FirstLevel(Character who) { return who + "_Level_01"; }

        // A fresh world with the managers and the persistent camera up (and the given layout for its level), the level
        // not yet entered.
        public static void Prepare(LevelSpec spec = null)
        {
            TestHost.Fresh();
            Boot.Points = null;
            ResetStatic(typeof(PlayerController), "_stunTimer", null);
            ResetStatic(typeof(TutorialManager), "_globalRead", false);
            GoalCollectionListener.ActiveListeners = 0;
            ((System.Collections.IDictionary)typeof(DalvarenMessage).GetField("_handlers", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
            TestHost.Managers();
            if (spec != null) Engine.RegisterScene(spec.Name, () => Boot.Level(spec));
            SceneManager.LoadScene("PersistentCamera", LoadSceneMode.Additive);
            Engine.Step();
        }

        // Prepares and enters the level through its screen transition; returns once the intro has set the player up.
        public static void Play(LevelSpec spec)
        {
            Prepare(spec);
            Enter(spec.Name);
        }

        // Enters the prepared level through its screen transition.
        public static void Enter(string level)
        {
            ScreenManager.Instance.TriggerTransitionWithName(Boot.SceneData.GetTransitionByLevelName(level));
            if (!Engine.RunUntil(() => Boot.Points != null && !Boot.Points[0].gameObject.activeSelf && Boot.Points[1].gameObject.activeSelf, 5f))
                throw new InvalidOperationException("The level intro did not show the first destination");
        }

        // A level with the Player's layout for its kind.
        public static void Play(string level)
        {
            Prepare();
            Enter(level);
        }

        // Keeps looking at the target (while it exists) until done holds.
        public static bool GazeUntil(Component target, Func<bool> done, float maxSeconds = 10f)
        {
            return Engine.RunUntil(() => { if (target) Boot.Look(target); return done(); }, maxSeconds);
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
            return Boot.Points[area].transform.Find("Spawn").position + Vector3.up;
        }

        // Fights in area i, gazing at its spawn point, until done holds.
        public static bool Fight(int area, Func<bool> done, float maxSeconds = 30f)
        {
            return Engine.RunUntil(() => { Boot.Look(SpawnChest(area)); return done(); }, maxSeconds);
        }

        // Area 1's enemies spawn eight metres ahead and come along a waypoint path, taking the hero's fighting slots.
        public static Action<GameObject> Path(params Vector3[] points)
        {
            return content =>
            {
                var set = Boot.Child(content, "Path", new Vector3(0f, 0f, 20f)).AddComponent<Navigation.Waypoints.WaypointSet>();
                foreach (var p in points) set.AddWaypoint(new Navigation.Waypoints.Waypoint { localPosition = p });
                var area = content.transform.Find("Area1");
                area.Find("Spawn").localPosition = new Vector3(0f, 0f, 8f);
                area.GetComponent<ActionArea>().Waves[0]._waypointSets[0] = set;
            };
        }

        public static int AliveEnemies()
        {
            int n = 0;
            foreach (var e in UnityEngine.Object.FindObjectsOfType<EnemyBase>()) if (!e.IsDead) n++;
            return n;
        }

        static void ResetStatic(Type type, string field, object value)
        {
            type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
        }
    }
}
