/*
 * Tests what follows Play. Yes leads through health and safety, and Continue leads to the VR
 * instruction. The instruction ends in WarRoom with PlayInVR set, either after 15 seconds or once
 * the tilt is held three seconds. Nope reaches WarRoom without VR on the next step.
 */
using Player;
using UnityEngine;
using Xunit;

namespace VELVOTO.Tests
{
    public class J05PlayModeTests
    {
        static void ToModeChoice()
        {
            TestHost.Fresh();
            TestHost.TitleMenu();
            Boot.Click("Play");
        }

        // Yes, then Continue on health and safety: the VR instruction shows, the legal line hidden.
        static void ToInstruction()
        {
            ToModeChoice();
            Boot.Click("Yes");
            Assert.NotNull(Object.FindObjectOfType<HealthAndSafetyPanel>());
            Boot.Click("Continue");
            Assert.NotNull(Object.FindObjectOfType<VRInstructionPanel>());
            Assert.Null(Object.FindObjectOfType<LegalLineHelper>());
        }

        /// <summary>
        /// Checks that the screen is WarRoom and that the ScreenManager animator's PlayInVR flag
        /// matches inVR.
        /// </summary>
        static void AssertPlaying(bool inVR)
        {
            Assert.Equal("WarRoom", Boot.Screen);
            Assert.Equal(inVR, Object.FindObjectOfType<ScreenManager>().GetComponent<Animator>().GetBool("PlayInVR"));
        }

        [Fact]
        public void YesLeadsThroughHealthAndSafetyToAnInstructionThatEndsAfter15Seconds()
        {
            ToInstruction();
            // Just under 15 seconds the menu still shows, and the next 0.2 seconds cross the
            // limit.
            Engine.Run(14.9f);
            Assert.Equal("MainMenu", Boot.Screen);
            Engine.Run(0.2f);
            AssertPlaying(inVR: true);
        }

        [Fact]
        public void InstructionEndsOnceTheTiltIsHeldThreeSecondsAndLettingGoDrainsTheHold()
        {
            ToInstruction();
            // Tilt on x counts toward the hold. Without a drain, the 2 plus 1.9 seconds of tilt
            // would already pass three, so the menu still showing proves the 1.5 upright seconds
            // removed part of the hold.
            Engine.SetAcceleration(new Vector3(-1f, 0f, 0f));
            Engine.Run(2f);
            Engine.SetAcceleration(new Vector3(0f, 0f, -1f));
            Engine.Run(1.5f);
            Engine.SetAcceleration(new Vector3(-1f, 0f, 0f));
            Engine.Run(1.9f);
            Assert.Equal("MainMenu", Boot.Screen);
            Engine.Run(0.2f);
            AssertPlaying(inVR: true);
        }

        [Fact]
        public void NopePlaysInNonVRAtOnce()
        {
            ToModeChoice();
            Boot.Click("Nope");
            // A single step is enough for the non-VR choice to take effect.
            Engine.Step();
            Assert.True(ScreenManager.Instance.PlayInNonVR);
            AssertPlaying(inVR: false);
        }
    }
}
