/*
 * Opens a level beacon's info panel and plays the level from it. PlayedBefore seeds a best time
 * and collectibles that the panel must show. The first test then takes the booster offer that Play
 * brings up, and checks that the booster is spent and carried into the loaded level. The second
 * test, with no boosters, checks that a never-unlocked beacon cannot be opened and that Play loads
 * the level without any offer.
 */
using Player;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Warroom;
using Xunit;
using static VELVOTO.Tests.WarroomScene;
using static Player.Boot;

namespace VELVOTO.Tests
{
    public class J15LevelSelectionTests
    {
        const string Level = "HeroGuy.NYCBlockBuild_01_DevCopy";

        static void PlayedBefore()
        {
            // 200.25 s is 3 min 20.25 s, shown as 03:20:250.
            PlayerProgress.SetLevelTiming(Level, false, 200.25f);
            // Two of the three flags are set, which gives the found-tokens count of 2.
            PlayerProgress.SetFoundCollectibles(new[] { 1, 0, 1 }, Level);
        }

        // Waits until the level is loaded and its hero spawned.
        static void WaitForLevel(string level)
        {
            Assert.True(Engine.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == level && PlayerController.Instance != null, 15f));
        }

        [Fact]
        public void BeaconShowsTheLevelAndPlayWithBoosterSpendsOne()
        {
            Enter(setup: PlayedBefore);
            Assert.True(Select(Character.HeroGuy));
            var beacon = Beacons[Character.HeroGuy][0];
            Assert.True(Open(beacon));

            var panel = Panel(beacon);
            Assert.Equal("NYC", panel.Get<Text>("_levelNumberText").text);
            Assert.Equal("03:20:250", panel.Get<Text>("_levelTime").text);
            Assert.Equal(2, panel.Get<LevelInfoStarHelper>("_starHelper").Get<GameObject[]>("_Stars").Count(s => s.activeSelf));
            Assert.Equal("2", panel.Get<Text>("_foundTokensCountText").text);

            // Play offers the booster (one at the start); using it spends it, and the level loaded uses it.
            Engine.Click(panel.Get<CustomToggle>("_playButton").gameObject);
            // The PlayOn trigger is the booster offer; with no boosters, the second test expects
            // it unset.
            Assert.True(Engine.IsTriggerSet(panel.Get<Animator>("_animator"), "PlayOn"));
            Engine.Click(panel.transform.Find("UseBooster").gameObject);
            // Starting from one booster, using it leaves zero.
            Assert.Equal(0, PlayerProgress.GetBoosterCount());
            WaitForLevel("NYCBlockBuild_01_DevCopy");
            Assert.True(GameplayManager.Instance.UsingBooster);
        }

        [Fact]
        public void LockedLevelStaysClosedAndWithoutBoosterPlayGoesStraightOn()
        {
            Enter(setup: () => PlayerProgress.SetBoosterCount(0));
            Assert.True(Select(Character.SpaceMan));
            Assert.True(Select(Character.HeroGuy));

            // The second level was never unlocked: its beacon stays dark and a gaze opens nothing, after another hero too.
            var locked = Beacons[Character.HeroGuy][1];
            Assert.NotEqual(ELevelBeaconState.Active, locked.BeaconState);
            // The gaze fails unless the panel shows or the screen animator leaves the WarRoom
            // state, so false means the gaze opened nothing.
            Assert.False(Gaze(locked, () => Panel(locked).Get<bool>("_Showing") || Engine.AnimatorStateName(ScreenAnimator) != "WarRoom"));

            var beacon = Beacons[Character.HeroGuy][0];
            Assert.True(Open(beacon));
            var panel = Panel(beacon);
            Engine.Click(panel.Get<CustomToggle>("_playButton").gameObject);
            Assert.False(Engine.IsTriggerSet(panel.Get<Animator>("_animator"), "PlayOn"));
            WaitForLevel("NYCBlockBuild_01_DevCopy");
            Assert.False(GameplayManager.Instance.UsingBooster);
            // A count of zero stays zero after playing.
            Assert.Equal(0, PlayerProgress.GetBoosterCount());
        }
    }
}
