using System;
using System.IO;
using Player;
using Prime31;
using TorbeDor.UISystem;
using UnityEngine;
using UnityEngine.UI;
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
            Boot.Register();
            Engine.LoadScene(Boot.FirstSceneName);
            Engine.Run(Boot.IntroTime + 1f);
            Boot.Click("Gallery");
            Engine.Run(1f);
            Assert.Equal("Gallery", Boot.Screen);

            Boot.Click("WallpaperIM");
            Assert.NotNull(Object.FindObjectOfType<GalleryLockedPanel>());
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
            VELVOTO.UI.GalleryMainPanel main = null;
            BasePanel locked = null, save = null, saved = null;
            Engine.Build(() =>
            {
                var manager = new GameObject("Screens").AddComponent<ScreensManager>();
                var gallery = Child<GalleryScreen>(manager.gameObject, "Gallery");
                main = Child<VELVOTO.UI.GalleryMainPanel>(gallery.gameObject, "Main");
                locked = Popup<VELVOTO.UI.WallpaperLockedPanel>(gallery, "_oKButton");
                save = Popup<VELVOTO.UI.SaveWallpaperPanel>(gallery, "_yesButton", "_noButton");
                saved = Popup<VELVOTO.UI.SavedPromptPanel>(gallery, "_oKButton");
                manager.Set("_screens", new TorbeDor.UISystem.BaseScreen[] { gallery }).Set("_routes", new ScreensManager.ScreenRoute[0]);
            });
            Engine.Step();
            Assert.True(main.gameObject.activeSelf);

            main.SelectedWallpaper("WallpaperIM");
            Assert.True(locked.gameObject.activeSelf);
            Click(locked, "_oKButton");
            Assert.False(locked.gameObject.activeSelf);

            main.SelectedWallpaper("WallpaperCA");
            Assert.True(save.gameObject.activeSelf);
            Click(save, "_yesButton");
            Assert.False(save.gameObject.activeSelf);
            Assert.True(saved.gameObject.activeSelf);
            AssertSaved("WallpaperCA");
        }

        static void Click(BasePanel panel, string button)
        {
            Engine.Click(panel.Get<Button>(button).gameObject);
        }

        // A popup of the screen (opened by the screen's code) with its buttons.
        static T Popup<T>(Component screen, params string[] buttons) where T : BasePanel
        {
            var panel = Child<T>(screen.gameObject, typeof(T).Name).Set("_type", "popup");
            foreach (var b in buttons) panel.Set(b, Child<Button>(panel.gameObject, b));
            return panel;
        }

        static T Child<T>(GameObject parent, string name) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go.AddComponent<T>();
        }
    }
}
