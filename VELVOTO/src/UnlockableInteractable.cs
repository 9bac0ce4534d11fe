/*
 * Object removed by gaze confirmation. Hover shows the progress indicator and runs a countdown,
 * ending the hover cancels it, and interaction destroys the object.
 */
using System.Collections;
using TorbeDor;
using UnityEngine;

public class UnlockableInteractable : BaseInteractableObject
{
    public override void OnBeginHover ()
    {
        InGameUIManager.Instance.ShowTargetProgressIndicator();
        StartCoroutine("WaitForConfirmation");
    }

    public override void OnEndHover ()
    {
        InGameUIManager.Instance.HideTargetProgressIndicator();
        StopCoroutine("WaitForConfirmation");
    }

    public override void InteractionBehaviour()
    {
        Destroy(this.gameObject);
    }

    IEnumerator WaitForConfirmation()
    {
        float time = 0.0f;
        float waitTime = Constants.Gameplay.UnlockableInteractableConfitmationTime;
        // Uses scaled Time.time, so a timeScale of 0 freezes this countdown, unlike the real-time
        // countdowns in the other interactables.
        float targTime = Time.time + waitTime;

        while (Time.time < targTime)
        {
            // time falls from 1 to 0. For example, waitTime 1 with 0.3 seconds left gives progress
            // 0.7.
            time = (targTime - Time.time) / waitTime;

            float progress = Mathf.Clamp01(1.0f - time);
            InGameUIManager.Instance.SetProgressValue(progress,waitTime);
            yield return null;
        }

        // Reached only if the hover was not ended before the deadline.
        InteractionBehaviour_internal();
    }
}
