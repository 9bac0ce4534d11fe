/*
 * Gaze interactable whose hover runs a real-time countdown of ConfirmationTime. During the
 * countdown it publishes progress from 0 to 1 through OnProgressUpdate, then calls the base
 * interaction entry point. Hover start and end fire their UnityEvents and reset progress to 0.
 * Interaction fires InteractionCallback and plays InteractionSound when an audio manager is
 * present.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using TorbeDor;

/// <summary>
/// A float-valued UnityEvent marked serializable, so progress listeners can be assigned in the
/// inspector.
/// </summary>
[System.Serializable]
public class ProgressEvent : UnityEvent<float>
{
}

public class ProgressCallbackInteractable : BaseInteractableObject
{
    #region FIELDS

    public EStandartSounds InteractionSound;
    public UnityEvent InteractionCallback;
    public UnityEvent HoverOnCallback;
    public UnityEvent HoverOffCallback;

    public ProgressEvent OnProgressUpdate;

    public float ConfirmationTime = 1.0f;
    #endregion

    #region GETTERS & SETTERS
    #endregion

    #region METHODS

    public override void OnBeginHover()
    {
        HoverOnCallback.Invoke();

        // Resets listeners to 0 before counting, even if an earlier hover ended partway.
        OnProgressUpdate.Invoke(0.0f);

        StartWaitingRoutine();
    }

    public override void OnEndHover()
    {
        HoverOffCallback.Invoke();
        StopWaitingRoutine();

        // Sent after the coroutine is stopped, so no later update overwrites the reset.
        OnProgressUpdate.Invoke(0.0f);
    }

    public override void InteractionBehaviour()
    {
        InteractionCallback.Invoke();

        var sound = ATManager.Instance;
        // Unity's bool conversion also treats a destroyed manager as absent.
        if (sound)
        {
            sound.PlaySound(InteractionSound);
        }
    }

    protected void StartWaitingRoutine()
    {
        // Started by name so StopWaitingRoutine can stop it with the same string.
        StartCoroutine("WaitForConfirmation");
    }

    protected void StopWaitingRoutine()
    {
        StopCoroutine("WaitForConfirmation");
    }

    IEnumerator WaitForConfirmation()
    {
        float targTime = Time.realtimeSinceStartup + ConfirmationTime;
        
        while (Time.realtimeSinceStartup < targTime)
        {
            // Example: with ConfirmationTime 1 and 0.25 seconds left, progress is 0.75. A
            // ConfirmationTime of 0 skips the loop and interacts at once.
            float progress = Mathf.Clamp01(1.0f - (targTime - Time.realtimeSinceStartup) / ConfirmationTime);
            OnProgressUpdate.Invoke(progress);
            yield return null;
        }

        InteractionBehaviour_internal();
    }
    #endregion
}
