using Player;
using UnityEngine;
using Xunit;
using static VELVOTO.Tests.WarroomScene;
using static Player.Boot;

namespace VELVOTO.Tests
{
    public class J17WarroomTutorialTests
    {
        static int Step { get { return PlayerPrefs.GetInt("TUTORIAL_GLOBAL_STEP"); } }

        [Fact]
        public void TutorialStepsAreKeptAndBeaconsHideOnCharacterChangeUntilTraining()
        {
            // A new player: the first hint and the VR look-around hint show; the bio statues stay off.
            Enter(TutorialManager.GlobalSteps.Warroom);
            Assert.True(Tutorial.TutorialSteps[0].activeInHierarchy);
            Assert.True(Tutorial.LookAroundFTUEVR.activeInHierarchy);
            Assert.Equal(0, BioStatue.layer);

            // Picking a hero hides every beacon but the training one.
            var training = Beacons[Character.HeroGuy][5];
            Assert.True(Select(Character.HeroGuy));
            Assert.False(Beacons[Character.HeroGuy][0].gameObject.activeInHierarchy);
            Assert.True(training.gameObject.activeInHierarchy);

            // The training level moves the tutorial on to the booster step.
            Assert.True(Open(training));
            Engine.Click(Panel(training).Get<CustomToggle>("_playButton").gameObject);
            Assert.True(Engine.RunUntil(() => Step == (int)TutorialManager.GlobalSteps.BoosterFTUE, 5f));
            Engine.Run(1f);

            // Back in the war room, the booster hint shows at the first beacon; then the tutorial is over.
            Return();
            Assert.True(BoosterStep.activeInHierarchy);
            Assert.True(Select(Character.HeroGuy));
            Assert.True(Beacons[Character.HeroGuy][0].gameObject.activeInHierarchy);
            Assert.True(Gaze(BoosterStep.transform, () => Step == (int)TutorialManager.GlobalSteps.Over));
            Assert.True(Tutorial.BoosterFTUE.activeSelf);
            Assert.Same(Beacons[Character.HeroGuy][0].transform, Tutorial.BoosterFTUE.transform.parent);
            Assert.Equal(Interactables, BioStatue.layer);
        }
    }
}
