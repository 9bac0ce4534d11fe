/*
 * Selects heroes in the war room by gaze and checks what a selection changes: ScreenManager's
 * character, the screen animator's CharacterType integer, and which beacons are active, inactive
 * or hidden. Picking HeroGuy or SpaceMan activates that hero's beacons and leaves the other one's
 * beacons shown but inactive. Picking Cougar hides both other heroes' beacons, including separate
 * non-VR lists. Without the CharacterBP unlock, gazing at Cougar picks nothing.
 */
using Player;
using UnityEngine;
using Warroom;
using Xunit;
using static VELVOTO.Tests.WarroomScene;
using static Player.Boot;

namespace VELVOTO.Tests
{
    public class J14CharacterSelectionTests
    {
        [Fact]
        public void GazedHeroBecomesTheCurrentCharacterWithItsBeacons()
        {
            // The setup unlocks CharacterBP so Cougar can be picked later in this test.
            Enter(setup: () => LockedContentManager.UnlockItem("CharacterBP"));
            Assert.True(Select(Character.HeroGuy));
            Assert.Equal(Character.HeroGuy, ScreenManager.Instance.CharacterType);
            // The animator parameter carries the enum's integer value.
            Assert.Equal((int)Character.HeroGuy, ScreenAnimator.GetInteger("CharacterType"));
            Assert.Equal(ELevelBeaconState.Active, Beacons[Character.HeroGuy][0].BeaconState);
            Assert.Equal(ELevelBeaconState.Inactive, Beacons[Character.SpaceMan][0].BeaconState);
            Assert.False(Beacons[Character.Cougar][0].gameObject.activeSelf);

            // Another hero: the first button closes and the beacons swap.
            Assert.True(Select(Character.SpaceMan));
            Assert.Equal(Character.SpaceMan, ScreenManager.Instance.CharacterType);
            Assert.False(HeroButtons[Character.HeroGuy].IsFullyOpen);
            Assert.Equal(ELevelBeaconState.Inactive, Beacons[Character.HeroGuy][0].BeaconState);
            Assert.Equal(ELevelBeaconState.Active, Beacons[Character.SpaceMan][0].BeaconState);

            // Cougar, its pack unlocked: only its beacons stay.
            Assert.True(Select(Character.Cougar));
            Assert.Equal(ELevelBeaconState.Active, Beacons[Character.Cougar][0].BeaconState);
            Assert.False(Beacons[Character.HeroGuy][0].gameObject.activeSelf);
            Assert.False(Beacons[Character.SpaceMan][0].gameObject.activeSelf);
        }

        [Fact]
        public void WithoutVRCougarHidesTheOtherHeroesNonVRBeacons()
        {
            Begin(setup: () => LockedContentManager.UnlockItem("CharacterBP"));
            // Non-VR play is set before Return, so the war room is reentered in that mode.
            ScreenManager.Instance.PlayInNonVR = true;
            Return();
            // The non-VR beacons apart from the VR ones, as a war room may hold them.
            var heroGuy = System.Array.ConvertAll(Beacons[Character.HeroGuy], b => Object.Instantiate(b));
            var spaceMan = System.Array.ConvertAll(Beacons[Character.SpaceMan], b => Object.Instantiate(b));
            Constants.Scene.GetHelperInContent<WarroomLevelBeaconsHelper>().Set("_heroGuyNonVRLevels", heroGuy).Set("_spaceManNonVRLevels", spaceMan);
            Assert.True(Select(Character.HeroGuy));
            Assert.Equal(ELevelBeaconState.Active, heroGuy[0].BeaconState);
            // With HeroGuy picked, SpaceMan's non-VR beacon stays shown; only Cougar hides it.
            Assert.True(spaceMan[0].gameObject.activeSelf);

            Assert.True(Select(Character.Cougar));
            Assert.Equal(ELevelBeaconState.Active, Beacons[Character.Cougar][0].BeaconState);
            Assert.DoesNotContain(heroGuy, b => b.gameObject.activeSelf);
            Assert.DoesNotContain(spaceMan, b => b.gameObject.activeSelf);
        }

        [Fact]
        public void LockedCougarCannotBePicked()
        {
            Enter();
            var cougar = HeroButtons[Character.Cougar];
            Assert.True(cougar.Get<GameObject>("_lockedImage").activeSelf);
            // Gaze returns whether the condition held within 3 s, so false here means no character
            // was chosen.
            Assert.False(Gaze(cougar, () => GameplayManager.Instance.GetCurrentCharacter() != Character.Unknown, 3f));
            Assert.Equal(Character.Unknown, ScreenManager.Instance.CharacterType);
            Assert.False(Beacons[Character.Cougar][0].gameObject.activeSelf);
        }
    }
}
