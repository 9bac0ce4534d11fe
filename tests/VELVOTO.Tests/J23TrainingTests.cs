using UnityEngine;
using Xunit;

namespace VELVOTO.Tests
{
    public class J23TrainingTests
    {
        static TutorialManagerTrainingLevel _tutorial;
        static GameObject _dummy, _switch;

        // The training level's content: a dummy and a switch (showing a marker) beside the first point, and the
        // tutorial with one step per goal (nav point, kill, interaction, object enabled); the last opens the way on.
        static void Content(GameObject content)
        {
            var at = LevelScene.Points[1].transform.position;
            _dummy = LevelScene.Child(content, "Dummy", at + new Vector3(-2f, 0f, 1f));
            _dummy.layer = LevelScene.Interactables;
            var col = _dummy.AddComponent<CapsuleCollider>();
            col.center = Vector3.up;
            _dummy.AddComponent<NavMeshAgent>();
            _dummy.AddComponent<HenchmenAnimationController>().Set("_animator", _dummy.AddComponent<Animator>());
            var enemy = _dummy.AddComponent<DummyNoPowerEnemy>();
            LevelScene.Enemy(enemy, _dummy, col);
            var spin = _dummy.AddComponent<SimpleRotatorCurved>();
            spin.enabled = false;
            enemy.Set("_animScript", spin);
            _dummy.AddComponent<EnemyInteractable>();

            var marker = LevelScene.Child(content, "Marker", at);
            marker.AddComponent<TutorialGameObjectEnabledDispatch>();
            marker.SetActive(false);
            var button = LevelScene.Point<CallbackInteractable>(content, "Switch", at + new Vector3(2f, 0f, 1f));
            button.ConfirmationTime = 0.5f;
            button.InteractionCallback.AddListener(() => marker.SetActive(true));
            _switch = button.gameObject;

            var go = LevelScene.Child(content, "Tutorial", Vector3.zero);
            _tutorial = go.AddComponent<TutorialManagerTrainingLevel>();
            var nav = ScriptableObject.CreateInstance<TutorialGoalNavPoint>();
            nav.NavID = 1;
            var interact = ScriptableObject.CreateInstance<TutorialGoalInteractWith>();
            interact.Targets = new System.Collections.Generic.List<BaseInteractableObject> { button };
            var enabled = ScriptableObject.CreateInstance<TutorialGoalGameObjectEnabled>();
            enabled.Targets = new[] { marker };
            var goals = new GoalItem[] { nav, ScriptableObject.CreateInstance<TutorialGoalKillCount>(), interact, enabled };
            _tutorial.TutorialSteps = new GameObject[goals.Length];
            for (int i = 0; i < goals.Length; i++)
            {
                var listener = LevelScene.Child(go, "Step" + i, Vector3.zero).AddComponent<GoalCollectionListener>();
                listener.Goals.Add(goals[i]);
                listener.OnCompletedEvent.AddListener(_tutorial.NextStep);
                _tutorial.TutorialSteps[i] = listener.gameObject;
            }
            _tutorial.TutorialSteps[3].GetComponent<GoalCollectionListener>().OnCompletedEvent.AddListener(_tutorial.ProceedToNextActionArea);
        }

        static int Step { get { return _tutorial.Get<int>("_pos"); } }

        [Fact]
        public void GoalsCompleteOnTheirMessagesAndTheTutorialAdvances()
        {
            LevelScene.Play(new LevelSpec
            {
                Name = "TrainingLevel", Content = Content,
                Areas = new[] { new AreaSpec { Waves = null, State = ScriptableObject.CreateInstance<TutorialNavPointStateBehaviour>() } }
            });
            Assert.Equal((int)TutorialManager.GlobalSteps.BoosterFTUE, PlayerPrefs.GetInt("TUTORIAL_GLOBAL_STEP"));
            Assert.Equal(0, Step);

            // Outside a tutorial nav point, asking for the next area does nothing.
            _tutorial.ProceedToNextActionArea();
            Assert.False(LevelScene.Exit.gameObject.activeSelf);

            LevelScene.Travel(LevelScene.Points[1]);
            Assert.True(Engine.RunUntil(() => Step == 1, 1f));
            Assert.True(LevelScene.GazeUntil(_dummy.transform, () => Step == 2, 3f));
            Assert.True(((EnemyBase)_dummy.GetComponent<DummyNoPowerEnemy>()).IsDead);
            Assert.True(LevelScene.GazeUntil(_switch.transform, () => Step == 4, 3f));
            foreach (var step in _tutorial.TutorialSteps) Assert.False(step.activeSelf);
            Assert.True(LevelScene.Exit.gameObject.activeSelf);
        }
    }
}
