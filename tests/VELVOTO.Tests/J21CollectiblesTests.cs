/*
 * Gazing at each of the level's three tokens destroys it and counts it in the gameplay manager and
 * the HUD. The saved progress stays at zero until the level is won. After the outro, all three
 * slots are saved as found and the WarMachine bio unlocks.
 */
using Player;
using UnityEngine;
using Xunit;

namespace VELVOTO.Tests
{
    public class J21CollectiblesTests
    {
        [Fact]
        public void GazedTokensAreCountedSavedOnVictoryAndAllThreeUnlockTheBio()
        {
            const string level = "SpaceMan.SpaceMan_Level_01";
            LevelScene.Play(new LevelSpec());
            foreach (var token in Boot.Tokens)
                Assert.True(LevelScene.GazeUntil(token, () => token == null, 2f));
            Assert.Equal(3, GameplayManager.Instance.HiddenCollectiblesFoundCount);
            Assert.Equal(3, InGameUIManager.Instance.CollectibleCount);
            Assert.Equal(0, PlayerProgress.GetFoundCollectibleCount(level));

            LevelScene.Travel(Boot.Points[1]);
            Assert.True(LevelScene.Fight(1, () => Engine.AnimatorStateName(Boot.LevelAnimator) == "Outro", 30f));
            // One more step lets the victory's saving and unlocking run.
            Engine.Step();
            var found = new int[3];
            Assert.True(PlayerProgress.GetFoundCollectiblesArray(found, level));
            Assert.Equal(new[] { 1, 1, 1 }, found);
            Assert.Equal(1, LockedContentManager.IsUnlocked("BIO.WarMachine"));
            Assert.Equal(ECharacterBios.WarMachine, InGameUIManager.Instance.UnlockedBIO);
        }
    }
}
