/*
 * Entering the outro stops interactable search and switches to the gameplay UI; leaving it
 * deinitializes WarroomManager.
 */
using UnityEngine;
using TorbeDor;

public class WarroomOutroState : BaseStateMachineBehaviour
{
    protected override void OnGamepalyStateEnter()
    {

        Singleton<VRTargetingManager>.Instance.StopInteractibleSearch();

        InGameUIManager.Instance.InitializeGameplayUI();
    }

    protected override void OnGamepalyStateExit()
    {
        WarroomManager.Deinitialize();
    }
}
