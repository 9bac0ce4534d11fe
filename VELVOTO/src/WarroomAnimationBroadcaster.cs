/*
 * When the lighting animation finishes, triggers the gameplay transition "Next" and then returns
 * the war-room lighting to idle.
 */
using System;
using UnityEngine;
using TorbeDor;

public class WarroomAnimationBroadcaster : MonoBehaviour
{
    private Action _completion;

    public void LightingAnimationCompleted()
    {
        Singleton<GameplayManager>.Instance.TriggerTransitionWithName("Next");

        WarroomManager.SetLightingToIdleState();
    }
}
