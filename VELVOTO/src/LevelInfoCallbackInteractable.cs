/*
 * Hovering in resets progress to 0 and starts the wait. Hovering out stops the wait, then zeroes
 * progress. Completion only invokes the interaction callback.
 */
using UnityEngine;

public class LevelInfoCallbackInteractable : ProgressCallbackInteractable
{
    public override void OnBeginHover()
    {
        HoverOnCallback.Invoke();
        OnProgressUpdate.Invoke(0f);
        StartWaitingRoutine();
    }

    public override void OnEndHover()
    {
        HoverOffCallback.Invoke();
        StopWaitingRoutine();
        OnProgressUpdate.Invoke(0f);
    }


    public override void InteractionBehaviour()
    {
        InteractionCallback.Invoke();
    }
}
