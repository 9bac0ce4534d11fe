/*
 * Boots from the first scene and checks that the intro reaches the menu with exactly one object
 * tagged GameManagers, named ScreenManager. Booting the first scene a second time keeps that same
 * manager, and no LevelInitializer component is left anywhere.
 */
using Player;
using UnityEngine;
using Xunit;

namespace VELVOTO.Tests
{
    public class J01StartTests
    {
        [Fact]
        public void BootBuildsTheManagerOnceAndASecondBootOnlyRemovesItself()
        {
            TestHost.Fresh();
            Boot.Register();
            Engine.LoadScene(Boot.FirstSceneName);
            Assert.True(Engine.RunUntil(() => Boot.Screen == "Intro", 1f));
            var manager = Assert.Single(GameObject.FindGameObjectsWithTag("GameManagers"));
            Assert.Equal("ScreenManager", manager.name);
            var holder = manager.transform.parent.gameObject;
            // The manager's parent holds no LevelInitializer component once the boot has finished.
            Assert.Null(holder.GetComponent<LevelInitializer>());

            Engine.Run(Boot.IntroTime + 1f);
            Assert.Equal(Boot.MenuScene, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.Equal("MainMenu", Boot.Screen);

            Engine.LoadScene(Boot.FirstSceneName);
            Engine.Run(1f);
            Assert.Same(manager, Assert.Single(GameObject.FindGameObjectsWithTag("GameManagers")));
            Assert.Empty(Object.FindObjectsOfType<LevelInitializer>());
            // Two objects named LevelInitializer remain, one from each boot, though none of them
            // still carries the component.
            Assert.Equal(2, System.Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name == "LevelInitializer").Length);
            Assert.Equal("MainMenu", Boot.Screen);
        }
    }
}
