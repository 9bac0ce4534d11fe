/*
 * Walks the wallpaper gallery through two menu systems. In each, one wallpaper is locked and one
 * unlocked: the locked one must show a locked panel with only OK, and confirming the unlocked one
 * with Yes must save it. AssertSaved checks the save both tests end with, and each test clears
 * EtceteraAndroid.savedImages first so the single-entry check sees only that test's save. xUnit
 * calls Dispose after each test, which locks WallpaperCA again to undo the unlock both tests make.
 */
using System;
using System.IO;
using Player;
using Prime31;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace VELVOTO.Tests
{
    public class J11GalleryTests : IDisposable
    {
        public void Dispose()
        {
            LockedContentManager.LockItem("WallpaperCA");
        }

        // The JPG handed to the gallery, the temp file removed.
        static void AssertSaved(string id)
        {
            // Assert.Single fails on zero saves or on several, so a repeated save fails too.
            var saved = Assert.Single(EtceteraAndroid.savedImages);
            Assert.Equal(Path.Combine(Application.persistentDataPath, "Gallery", id + ".jpg"), saved);
            // The first two bytes must be the JPEG start marker, so the file was written as a JPG
            // and not just named as one.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes(saved)[..2]);
            Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, id + ".jpg")));
        }

        [Fact]
        public void LockedWallpaperShowsLockedPanelUnlockedOneIsSavedToTheGallery()
        {
            TestHost.Fresh();
            EtceteraAndroid.savedImages.Clear();
            LockedContentManager.LockItem("WallpaperIM");
            LockedContentManager.UnlockItem("WallpaperCA");
            TestHost.TitleMenu();
            Boot.Click("Gallery");
            Engine.Run(1f);
            Assert.Equal("Gallery", Boot.Screen);

            Boot.Click("WallpaperIM");
            Assert.NotNull(Object.FindObjectOfType<GalleryLockedPanel>());
            // The locked panel offers no Yes, so the wallpaper cannot be saved from it.
            Assert.DoesNotContain("Yes", Boot.Buttons());
            Boot.Click("OK");

            Boot.Click("WallpaperCA");
            Boot.Click("Yes");
            Assert.DoesNotContain("Yes", Boot.Buttons());
            Assert.NotNull(Object.FindObjectOfType<GallerySavedPanel>());
            AssertSaved("WallpaperCA");

            Boot.Click("OK");
            Boot.Click("Back");
            Engine.Run(1f);
            Assert.Equal("MainMenu", Boot.Screen);
        }

        [Fact]
        public void SecondUISystemGalleryLocksOrSavesTheSelectedWallpaper()
        {
            TestHost.Fresh();
            EtceteraAndroid.savedImages.Clear();
            LockedContentManager.LockItem("WallpaperIM");
            LockedContentManager.UnlockItem("WallpaperCA");
            Engine.Build(Boot.SecondMenuScene);
            Engine.Run(1.1f + Boot.ClipLength);
            Boot.Click("Gallery");
            var gallery = Boot.Menu.Gallery;
            Assert.True(gallery.GetPanel<VELVOTO.UI.GalleryMainPanel>().gameObject.activeSelf);

            Boot.Click("WallpaperIM");
            var locked = gallery.GetPanel<VELVOTO.UI.WallpaperLockedPanel>();
            Assert.True(locked.gameObject.activeSelf);
            Boot.Click("OK");
            Assert.False(locked.gameObject.activeSelf);

            Boot.Click("WallpaperCA");
            Boot.Click("Yes");
            // This menu keeps its panels and toggles them, so the test reads each panel's state
            // from activeSelf instead of searching for panel objects.
            Assert.False(gallery.GetPanel<VELVOTO.UI.SaveWallpaperPanel>().gameObject.activeSelf);
            Assert.True(gallery.GetPanel<VELVOTO.UI.SavedPromptPanel>().gameObject.activeSelf);
            AssertSaved("WallpaperCA");
        }
    }
}
