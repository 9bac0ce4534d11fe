using System;
using UnityEngine;

namespace VELVOTO.Tests
{
    using Screens; // before the VELVOTO screens of the same names

    // What the title-menu jobs need of the missing scenes and prefabs: the screen manager (an animator whose state
    // "Screen" is the screen under test, entered on "Screen" and left on "Previous"), the menu scene (panels container, legal line, audio
    // manager) and the screen's panel-group prefab.
    static class MenuHost
    {
        // After TestHost.Fresh(): enters the screen and runs until its panel group is in the menu scene.
        public static Animator Enter(BaseUIScreen screen, Action<GameObject> panels)
        {
            Engine.SetBuildScenes("Boot", "LoadingMenuScene", "MainMenu");
            Engine.RegisterScene("MainMenu", () =>
            {
                var container = new GameObject("PanelsContainer") { tag = "PanelsContainer" };
                Child<Transform>(container, "Normal");
                Child<LegalLineHelper>(new GameObject("[Content]"), "LegalLine");
                new GameObject("Audio").AddComponent<MainMenuAudioManager>();
            });
            screen.Set("_panelGroupPrefab", Engine.Prefab("Panels", panels)).Set("_levelName", "MainMenu");
            Animator animator = null;
            Engine.Build(() =>
            {
                var go = new GameObject("ScreenManager");
                UnityEngine.Object.DontDestroyOnLoad(go);
                animator = go.AddComponent<Animator>();
                animator.runtimeAnimatorController = new Engine.AnimatorController().AddState("Boot").AddState("Screen", screen)
                    .AddState("Out").AddTransition(null, "Screen", "Screen").AddTransition("Screen", "Out", "Previous");
                go.AddComponent<ScreenManager>().Set("_animator", animator);
                go.AddComponent<ScreenHelper>();
            });
            animator.SetTrigger("Screen");
            Engine.RunUntil(() => Panel<Transform>() != null, 5f);
            return animator;
        }

        // A panel of the shown group (inactive ones too), found by type, as the screen finds it.
        public static T Panel<T>() where T : Component
        {
            var container = GameObject.FindWithTag("PanelsContainer");
            var group = container == null ? null : container.transform.Find("Normal/Panels");
            return group == null ? null : group.GetComponentInChildren<T>(true);
        }

        public static T Child<T>(GameObject parent, string name = null) where T : Component
        {
            var go = new GameObject(name ?? typeof(T).Name);
            go.transform.SetParent(parent.transform, false);
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        // The title menu's panels as the menu prefab holds them (hidden until shown), on the app's first run.
        public static Animator MainMenu()
        {
            return Enter(ScriptableObject.CreateInstance<MainMenuScreen>(), g =>
            {
                var title = Child<TitlePanel>(g).Set("bRuninngFirstTime", true);
                title.Set("_panelAnimator", title.gameObject.AddComponent<Animator>()).Set("_version", Child<UnityEngine.UI.Text>(title.gameObject));
                Child<PlayModeChoosingPanel>(g);
                Child<HealthAndSafetyPanel>(g);
                var vr = Child<VRInstructionPanel>(g);
                vr.Set("_progressBar", Child<Transform>(vr.gameObject));
                foreach (Transform t in g.transform) t.gameObject.SetActive(false);
            });
        }
    }
}
