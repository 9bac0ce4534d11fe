/*
 * Shows or hides a content object as the Vuforia tracking status of this GameObject's
 * TrackableBehaviour changes, and raises matching UnityEvents so other components can react.
 */
using UnityEngine;
using Vuforia;


public class VuforiaCustomTrackableBehaviour : MonoBehaviour, ITrackableEventHandler
{
	#region PUBLIC_MEMBER_VARIABLES
	public UnityEngine.Events.UnityEvent OnTrackLost;
	public UnityEngine.Events.UnityEvent OnTrackFound;
	#endregion

	#region PRIVATE_MEMBER_VARIABLES
	[SerializeField] private GameObject _content;
	#endregion

	#region UNTIY_MONOBEHAVIOUR_METHODS

	void Start()
	{
		TrackableBehaviour mTrackableBehaviour = GetComponent<TrackableBehaviour>();
		// With no TrackableBehaviour on this object nothing is registered and the content stays as
		// the scene left it.
		if (mTrackableBehaviour)
		{
			mTrackableBehaviour.RegisterTrackableEventHandler(this);
		}
	}
	#endregion // UNTIY_MONOBEHAVIOUR_METHODS

	#region PUBLIC_METHODS
	/// <summary>
	/// Implementation of the ITrackableEventHandler function called when the
	/// tracking state changes.
	/// </summary>
	public void OnTrackableStateChanged(
		TrackableBehaviour.Status previousStatus,
		TrackableBehaviour.Status newStatus)
	{
		// Detected, tracked and extended-tracked count as found; any other status hides the
		// content.
		if (newStatus == TrackableBehaviour.Status.DETECTED ||
			newStatus == TrackableBehaviour.Status.TRACKED ||
			newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
		{
			OnTrackingFound();
		}
		else
		{
			OnTrackingLost();
		}
	}
	#endregion // PUBLIC_METHODS

	#region PRIVATE_METHODS

	void OnTrackingLost()
	{
		// The content is switched before the event runs, so listeners already see the new
		// visibility.
		_content.SetActive(false);
		OnTrackLost.Invoke();
	}

	void OnTrackingFound()
	{
		_content.SetActive(true);
		OnTrackFound.Invoke();
	}
	#endregion // PRIVATE_METHODS
}
