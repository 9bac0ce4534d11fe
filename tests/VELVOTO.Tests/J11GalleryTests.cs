using System;
using System.IO;
using Prime31;
using UnityEngine;
using Xunit;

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
            var saved = Assert.Single(EtceteraAndroid.savedImages);
            Assert.Equal(Path.Combine(Application.persistentDataPath, "Gallery", id + ".jpg"), saved);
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
            var animator = MenuHost.Enter(ScriptableObject.CreateInstance<Screens.GalleryScreen>(), g =>
            {
                var panel = MenuHost.Child<GalleryMainPanel>(g);
                var prompt = MenuHost.Child<GallerySavePromptPanel>(g);
                panel.Set("_lockedPanel", MenuHost.Child<GalleryLockedPanel>(g)).Set("_savePromptPanel", prompt);
                prompt.Set("_savedPanel", MenuHost.Child<GallerySavedPanel>(g));
                foreach (Transform t in g.transform) t.gameObject.SetActive(false);
            });
            var main = MenuHost.Panel<GalleryMainPanel>();
            var locked = MenuHost.Panel<GalleryLockedPanel>();
            var save = MenuHost.Panel<GallerySavePromptPanel>();
            Assert.True(main.gameObject.activeSelf);

            main.OnSelectWallpaper("WallpaperIM");
            Assert.True(locked.gameObject.activeSelf);
            Assert.False(save.gameObject.activeSelf);
            locked.Hide();

            main.OnSelectWallpaper("WallpaperCA");
            Assert.True(save.gameObject.activeSelf);
            save.OnYesButton();
            Assert.False(save.gameObject.activeSelf);
            Assert.True(MenuHost.Panel<GallerySavedPanel>().gameObject.activeSelf);
            AssertSaved("WallpaperCA");

            main.OnBackButton();
            Engine.Step();
            Assert.Equal("Out", Engine.AnimatorStateName(animator));
            Assert.False(main.gameObject.activeSelf);
        }
    }
}
