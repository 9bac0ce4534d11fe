using UnityEngine;
using Xunit;

namespace VELVOTO.Tests
{
    public class J05PlayModeTests
    {
        Animator _animator;
        VRInstructionPanel _instruction;

        // Title → Play → Yes → health and safety → Continue: the VR instruction shows, the legal line hidden.
        void ToInstruction()
        {
            TestHost.Fresh();
            _animator = MenuHost.MainMenu();
            var title = MenuHost.Panel<TitlePanel>();
            title.OnIntroAnimationFinished();
            title.OnPlayButton();
            MenuHost.Panel<PlayModeChoosingPanel>().OnYesButton();
            var safety = MenuHost.Panel<HealthAndSafetyPanel>();
            Assert.True(safety.gameObject.activeSelf);
            safety.OnContinueButton();
            _instruction = MenuHost.Panel<VRInstructionPanel>();
            Assert.True(_instruction.gameObject.activeSelf);
            Assert.False(Constants.Scene.GetHelperInContent<LegalLineHelper>().gameObject.activeSelf);
        }

        void AssertPlayStarted(bool inVR)
        {
            Assert.True(Engine.IsTriggerSet(_animator, "MainMenu.Play"));
            Assert.Equal(inVR, _animator.GetBool("PlayInVR"));
            Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
        }

        [Fact]
        public void YesLeadsThroughHealthAndSafetyToAnInstructionThatEndsAfter15Seconds()
        {
            ToInstruction();
            Engine.Run(14.9f);
            Assert.False(Engine.IsTriggerSet(_animator, "MainMenu.Play"));
            Engine.Run(0.2f);
            Assert.False(_instruction.gameObject.activeSelf);
            AssertPlayStarted(inVR: true);
        }

        [Fact]
        public void InstructionEndsOnceTheTiltIsHeldThreeSecondsAndLettingGoDrainsTheHold()
        {
            ToInstruction();
            Engine.SetAcceleration(new Vector3(-1f, 0f, 0f));
            Engine.Run(2f);
            Engine.SetAcceleration(new Vector3(0f, 0f, -1f));
            Engine.Run(1.5f);
            Engine.SetAcceleration(new Vector3(-1f, 0f, 0f));
            Engine.Run(1.9f);
            Assert.False(Engine.IsTriggerSet(_animator, "MainMenu.Play"));
            Engine.Run(0.2f);
            AssertPlayStarted(inVR: true);
        }

        [Fact]
        public void NopePlaysInNonVRAtOnce()
        {
            TestHost.Fresh();
            _animator = MenuHost.MainMenu();
            var title = MenuHost.Panel<TitlePanel>();
            title.OnIntroAnimationFinished();
            title.OnPlayButton();
            MenuHost.Panel<PlayModeChoosingPanel>().OnNopeButton();
            Assert.True(TorbeDor.PersistentSingleton<ScreenManager>.Instance.PlayInNonVR);
            AssertPlayStarted(inVR: false);
        }
    }
}
