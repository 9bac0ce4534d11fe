/*
 * Default interactable that runs the inherited interaction after a hover of ConfirmationTime
 * seconds, reporting progress to the UI in the meantime.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Collider))]
public class InteractableObject : BaseInteractableObject
{
    public float ConfirmationTime = 1f;

	public override void OnBeginHover()
	{
	    StartWaitingRoutine();
	}
	
	public override void OnEndHover()
	{
	    StopWaitingRoutine();
	}

    /// <summary>
    /// Virtual so that subclasses can change how waiting starts and stops.
    /// </summary>
    protected virtual void StartWaitingRoutine()
    {
        StartCoroutine("WaitForConfirmation");
    }

    protected virtual void StopWaitingRoutine()
    {
        StopCoroutine("WaitForConfirmation");
    }
    
    IEnumerator WaitForConfirmation() 
    {
        // A zero ConfirmationTime skips the wait, which also avoids dividing by it below.
        if(!Mathf.Approximately(ConfirmationTime, 0f))
        {
            float targTime = Time.realtimeSinceStartup + this.ConfirmationTime;
            while(Time.realtimeSinceStartup < targTime)
            {
                // For example, ConfirmationTime 1 with 0.25 s left gives progress 0.75.
                float progress = Mathf.Clamp01(1f - ((targTime - Time.realtimeSinceStartup)/this.ConfirmationTime));
                BaseBehaviourSingleton<InGameUIManager>.Instance.SetProgressValue(progress, this.ConfirmationTime);
                
                yield return null;
            }
        }

        InteractionBehaviour_internal();
    }
}
