/*
 * Level-complete state. On entry it stops the gameplay timers, reports level stats, shows the
 * victory panel and war-room UI, and hides and consumes the super meter. It also stops the
 * interactable search and turns on the VR input module. BackToWarRoom and ContinueToNextLevel each
 * fade out, shut down tonemapping, stop all input and hide the victory panel, then fire a named
 * screen transition.
 */
using TorbeDor;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameplayOutroState : BaseStateMachineBehaviour
{
    #region FIELDS
    private Coroutine _delayBeforeExit;
    [SerializeField]
    private float DelayTime = 3.0f;                                             // Delay before the screen could be exited.
    #endregion

    /// <summary>
    /// Performs any initialization required for the state.
    /// </summary>
    protected override void OnGamepalyStateEnter()
    {
        GameplayManager.Instance.StopAllGameplayTimers();
        InGameUIManager.Instance.GameHUDVisible = true;
        GameplayManager.Instance.ReportLevelStats();

        InGameUIManager.Instance.VictoryPanelVisible = true;
        InGameUIManager.Instance.ResetSuperMeter();
        InGameUIManager.Instance.InitializeWarroomUI();

        // The player's meter display is hidden and the meter is consumed, alongside the UI meter
        // reset above.
        PlayerController.Instance.SuperMeterState = ESuperMeterState.Hidden;
        GameplayManager.Instance.ConsumeSuperMeter();

        // With the interactable search stopped, input goes through the VR input module instead of
        // the gameplay targeting.
        VRTargetingManager.Instance.StopInteractibleSearch();

        VRTargetingManager.Instance.ActivateVRInputModule();

        InGameUIManager.Instance.DestroyGameplayUI();
    }

    /// <summary>
    /// Waits DelayTime seconds, then fades out; when that finishes it hides the gameplay UI and
    /// victory panel and calls BackToWarRoom. BackToWarRoom starts a second fade before the WarRoom
    /// transition.
    /// </summary>
    private IEnumerator DelayBeforeExit()
    {
        yield return new WaitForSeconds(DelayTime);

        RiftFade.Instance.FadeOut(0.6f, 0f,
            () =>
            {
                TonemappingManager.Instance.Shutdown();
                InGameUIManager.Instance.DestroyGameplayUI();
                InGameUIManager.Instance.VictoryPanelVisible = false;
                BackToWarRoom();
            }
        );
    }

    /// <summary>
    /// Stops the pending exit routine, if any.
    /// </summary>
    protected override void OnGamepalyStateExit()
    {
        // Stops a pending exit so its fade cannot fire after the state is left. Clearing the field
        // makes a repeated exit do nothing.
        if (_delayBeforeExit != null)
        {
            StopCoroutine(_delayBeforeExit);
            _delayBeforeExit = null;
        }
    }

    public void BackToWarRoom()
    {
        // The UI changes and the transition run in the fade callback, so they happen only once the
        // fade-out completes.
        RiftFade.Instance.FadeOut(0.6f, 0f,
            () =>
            {
                TonemappingManager.Instance.Shutdown();
                VRTargetingManager.Instance.StopAllInput();
                InGameUIManager.Instance.GameHUDVisible = false;
                InGameUIManager.Instance.VictoryPanelVisible = false;
                ScreenManager.Instance.TriggerTransitionWithName("WarRoom");
            }
        );
    }

    /// <summary>
    /// Same sequence as BackToWarRoom, except the HUD stays visible and the transition is to
    /// NextLevel.
    /// </summary>
    public void ContinueToNextLevel()
    {
        RiftFade.Instance.FadeOut(0.6f, 0f,
            () =>
            {
                TonemappingManager.Instance.Shutdown();
                VRTargetingManager.Instance.StopAllInput();
                InGameUIManager.Instance.GameHUDVisible = true;
                InGameUIManager.Instance.VictoryPanelVisible = false;
                ScreenManager.Instance.TriggerTransitionWithName("NextLevel");
            }
        );
    }
}
