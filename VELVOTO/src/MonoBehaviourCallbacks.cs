/*
 * Exposes this component's enable and disable moments as Inspector-assignable UnityEvents.
 */
using UnityEngine;
using UnityEngine.Events;

public class MonoBehaviourCallbacks : MonoBehaviour {
	public UnityEvent OnEnableEvent;
	public UnityEvent OnDisableEvent;

	void OnEnable() {
		OnEnableEvent.Invoke ();
	}

	void OnDisable() {
		OnDisableEvent.Invoke ();
	}
}
