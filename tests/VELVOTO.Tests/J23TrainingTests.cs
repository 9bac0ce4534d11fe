using Player;
using UnityEngine;
using Xunit;

namespace VELVOTO.Tests
{
    public class J23TrainingTests
    {
        [Fact]
        public void GoalsCompleteOnTheirMessagesAndTheTutorialAdvances()
        {
            // The Player's training level: a dummy and a switch (showing a marker) at its travel point, and the tutorial
            // with one step per goal (nav point, kill, the super power lesson, interaction, object enabled); the last
            // opens the way on.
            LevelScene.Play("HeroGuy_Training");
            var tutorial = Object.FindObjectOfType<TutorialManagerTrainingLevel>();
            var dummy = GameObject.Find("Dummy");
            var button = GameObject.Find("Switch");
            System.Func<int> step = () => tutorial.Get<int>("_pos");
            Assert.Equal((int)TutorialManager.GlobalSteps.BoosterFTUE, PlayerPrefs.GetInt("TUTORIAL_GLOBAL_STEP"));
            Assert.Equal(0, step());

            // Outside a tutorial nav point, asking for the next area does nothing.
            tutorial.ProceedToNextActionArea();
            Assert.False(LevelScene.Exit.gameObject.activeSelf);

            LevelScene.Travel(Boot.Points[1]);
            Assert.True(Engine.RunUntil(() => step() == 1, 1f));
            var enemy = dummy.GetComponentInChildren<EnemyBase>();
            Assert.True(LevelScene.GazeUntil(dummy.transform, () => step() == 2, 3f));
            Assert.True(enemy.IsDead);

            // The lesson keeps the meter full until the hero's super power is used; then the power is stopped and hidden.
            var power = PlayerController.Instance.Get<GameObject>("_superPowerButton");
            Assert.True(Engine.RunUntil(() => power.activeSelf, 2f));
            Assert.True(LevelScene.GazeUntil(power.transform.Find("SuperPower"), () => step() == 3, 3f));
            Assert.False(power.activeSelf);
            Assert.Equal(0, GameplayManager.Instance.SuperMeterPoints);
            Engine.Run(1.5f);
            Assert.Equal(0, GameplayManager.Instance.SuperMeterPoints);

            Assert.True(LevelScene.GazeUntil(button.transform, () => step() == 5, 3f));
            foreach (var s in tutorial.TutorialSteps) Assert.False(s.activeSelf);
            Assert.True(LevelScene.Exit.gameObject.activeSelf);
        }
    }
}
