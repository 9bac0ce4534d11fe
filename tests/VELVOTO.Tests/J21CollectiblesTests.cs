using UnityEngine;
using Xunit;

namespace VELVOTO.Tests
{
    public class J21CollectiblesTests
    {
        [Fact]
        public void GazedTokensAreCountedSavedOnVictoryAndAllThreeUnlockTheBio()
        {
            const string level = "SpaceMan.J21Level";
            LevelScene.Play(new LevelSpec { Name = "J21Level", Bio = ECharacterBios.WarMachine });
            foreach (var token in LevelScene.Tokens)
                Assert.True(LevelScene.GazeUntil(token, () => token == null, 2f));
            Assert.Equal(3, GameplayManager.Instance.HiddenCollectiblesFoundCount);
            Assert.Equal(3, InGameUIManager.Instance.CollectibleCount);
            Assert.Equal(0, PlayerProgress.GetFoundCollectibleCount(level));

            LevelScene.Travel(LevelScene.Points[1]);
            Assert.True(LevelScene.Fight(1, () => Engine.AnimatorStateName(LevelScene.LevelAnimator) == "Outro", 30f));
            Engine.Step();
            var found = new int[3];
            Assert.True(PlayerProgress.GetFoundCollectiblesArray(found, level));
            Assert.Equal(new[] { 1, 1, 1 }, found);
            Assert.Equal(1, LockedContentManager.IsUnlocked("BIO.WarMachine"));
            Assert.Equal(ECharacterBios.WarMachine, InGameUIManager.Instance.UnlockedBIO);
        }
    }
}
