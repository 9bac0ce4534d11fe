/*
 * Entering idle starts the war-room tutorial and, unless the congratulations panel is showing,
 * turns on VR input and interactable search.
 */
using UnityEngine;
using TorbeDor;

public class WarroomIdleState : BaseStateMachineBehaviour
{
    protected override void OnGamepalyStateEnter()
    {
        TutorialManagerWarRoom.StartTutorial();

        if (!WarroomManager.IsCongratsPanelVisible())
        {
            Singleton<VRTargetingManager>.Instance.ActivateVRInputModule();
            Singleton<VRTargetingManager>.Instance.ActivateInteractibleSearch();
        }
    }

    protected override void OnGamepalyStateExit() { }

}
