/*
 * Writes boosters, camera permission, an unlocked level, a best time, found collectibles, an
 * unlocked item and three brand scans. It then quits, resets the engine onto the same persistent
 * data folder, relaunches, and checks that each value reads back.
 */
using System;
using UnityEngine;
using Xunit;

namespace VELVOTO.Tests
{
    public class J27ProgressTests
    {
        [Fact]
        public void ProgressAndUnlocksSurviveAQuitAndRelaunch()
        {
            TestHost.Fresh();
            // A fresh install starts with one booster.
            Assert.Equal(1, PlayerProgress.GetBoosterCount());
            Assert.False(PlayerProgress.HasCameraPersmission());

            PlayerProgress.IncrementBooster();
            PlayerProgress.SetCameraPermission(true);
            PlayerProgress.UnlockLevel("HeroGuy.Level_02");
            PlayerProgress.SetLevelTiming("HeroGuy.Level_01", false, 42.5f);
            PlayerProgress.SetFoundCollectibles(new[] { 1, 0, 1 }, "HeroGuy.Level_01");
            LockedContentManager.UnlockItem("BOSS.Cougar", 2);
            for (int i = 0; i < 3; i++)
                Assert.True(LockedContentManager.OnScannedBrand("J27Brand", out _));

            // The folder is kept before Reset so the relaunch reads the same saved data.
            string folder = Application.persistentDataPath;
            Engine.Quit();
            Engine.Reset();
            Engine.PersistentDataPath = folder;
            TestHost.Launch();

            Assert.Equal(2, PlayerProgress.GetBoosterCount());
            Assert.True(PlayerProgress.HasCameraPersmission());
            Assert.True(PlayerProgress.IsLevelUnlocked("HeroGuy.Level_02"));
            Assert.Equal(42.5f, PlayerProgress.GetLevelTiming("HeroGuy.Level_01"));
            // The saved array {1, 0, 1} counts as 2 found.
            Assert.Equal(2, PlayerProgress.GetFoundCollectibleCount("HeroGuy.Level_01"));
            Assert.Equal(2, LockedContentManager.IsUnlocked("BOSS.Cougar"));
            // The day's three scans of the brand were kept with their times.
            Assert.False(LockedContentManager.OnScannedBrand("J27Brand", out TimeSpan wait));
            // The scans were made moments earlier, so the wait before the next one is still close
            // to a full day.
            Assert.True(wait > TimeSpan.FromHours(23));
        }
    }
}
