using System;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

namespace VELVOTO.Tests
{
    public class J27ProgressTests
    {
        // The game reads its saved state in the static constructors, once a run: a new run runs them again.
        internal static void Launch()
        {
            var load = new DynamicMethod("Launch", null, Type.EmptyTypes, typeof(PlayerProgress).Module, true);
            var il = load.GetILGenerator();
            il.Emit(OpCodes.Call, typeof(PlayerProgress).TypeInitializer);
            il.Emit(OpCodes.Call, typeof(LockedContentManager).TypeInitializer);
            il.Emit(OpCodes.Ret);
            ((Action)load.CreateDelegate(typeof(Action)))();
        }

        [Fact]
        public void ProgressAndUnlocksSurviveAQuitAndRelaunch()
        {
            TestHost.Fresh();
            Launch();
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

            string folder = Application.persistentDataPath;
            Engine.Quit();
            Engine.Reset();
            Engine.PersistentDataPath = folder;
            Launch();

            Assert.Equal(2, PlayerProgress.GetBoosterCount());
            Assert.True(PlayerProgress.HasCameraPersmission());
            Assert.True(PlayerProgress.IsLevelUnlocked("HeroGuy.Level_02"));
            Assert.Equal(42.5f, PlayerProgress.GetLevelTiming("HeroGuy.Level_01"));
            Assert.Equal(2, PlayerProgress.GetFoundCollectibleCount("HeroGuy.Level_01"));
            Assert.Equal(2, LockedContentManager.IsUnlocked("BOSS.Cougar"));
            // The day's three scans of the brand were kept with their times.
            Assert.False(LockedContentManager.OnScannedBrand("J27Brand", out TimeSpan wait));
            Assert.True(wait > TimeSpan.FromHours(23));
        }
    }
}
