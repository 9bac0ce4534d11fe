/*
 * Gaze travel marker. Hovering shows the progress indicator and counts down
 * PlayerTravelConfirmationTime in real time, then calls the base interaction entry point.
 * Interaction moves the player to _destinationTransform, hides this marker and fires the "Next"
 * gameplay transition. The two destination methods show or hide the markers listed as reachable
 * from this one.
 */
using System.Collections;
using System.Collections.Generic;
using TorbeDor;
using UnityEngine;

public class TravelInteractable : BaseInteractableObject
{
    #region FIELDS
    [SerializeField]
    private Transform _destinationTransform;
    [SerializeField]
    private List<TravelInteractable> Destinations = new List<TravelInteractable>();
    #endregion

    #region GETTERS & SETTERS

    #endregion

    #region METHODS

    public override void OnBeginHover()
    {
        InGameUIManager.Instance.ShowTargetProgressIndicator();
        // Started by name so OnEndHover can stop it; looking away before the deadline cancels
        // travel.
        StartCoroutine("WaitForConfirmation");
    }

    public override void OnEndHover()
    {
        InGameUIManager.Instance.HideTargetProgressIndicator();
        StopCoroutine("WaitForConfirmation");
    }

    IEnumerator WaitForConfirmation()
    {
        float targTime = Time.realtimeSinceStartup + Constants.Gameplay.PlayerTravelConfirmationTime;

        while (Time.realtimeSinceStartup < targTime)
        {
            // Example: with a 2-second confirmation time and 0.5 seconds left, progress is 1 -
            // 0.25 = 0.75.
            float progress = Mathf.Clamp01(1.0f - (targTime - Time.realtimeSinceStartup) / Constants.Gameplay.PlayerTravelConfirmationTime);
            InGameUIManager.Instance.SetProgressValue(progress,Constants.Gameplay.PlayerTravelConfirmationTime);
            yield return null;
        }

        InteractionBehaviour_internal();
    }

    public override void InteractionBehaviour()
    {
        BaseBehaviourSingleton<PlayerController>.Instance.MoveTo(_destinationTransform.position);
        // Deactivating the object also stops its coroutines, as Unity does for inactive objects.
        gameObject.SetActive(false);

        GameplayManager.Instance.TriggerTransitionWithName("Next");
    }

    public void ActivateChildDestinations()
    {
        // An empty Destinations list changes nothing.
        foreach (var item in Destinations)
        {
            item.gameObject.SetActive(true);
        }
    }

    public void HideChildDestinations()
    {
        foreach (var item in Destinations)
        {
            item.gameObject.SetActive(false);
        }
    }
    #endregion
}
