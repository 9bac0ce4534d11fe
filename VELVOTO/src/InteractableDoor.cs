/*
 * Door interactable. Hovering fires the animator's hover trigger, and after ConfirmationTime
 * seconds of scaled game time the VR player controller leaves the current scene.
 */
using UnityEngine;
using System.Collections;
using TorbeDor;

public class InteractableDoor : InteractableObject 
{
    Animator _animator;

    #region MonoBehaviour Implementation
    
    void Awake()
    {
        _animator = GetComponent<Animator>();
    }
    
    #endregion

	public override void OnBeginHover ()
	{
        StartCoroutine("WaitForConfirmation");
        _animator.SetTrigger("HoverOn");
	}
	
	public override void OnEndHover ()
	{
		StopCoroutine("WaitForConfirmation");
        _animator.SetTrigger("HoverOff");
	}

    IEnumerator WaitForConfirmation()
    {
        // WaitForSeconds follows Time.timeScale, unlike the real-time wait in the base class.
        yield return new WaitForSeconds(this.ConfirmationTime);
        Singleton<VRPlayerController>.Instance.ExitFromCurrentScene();
    }
}
