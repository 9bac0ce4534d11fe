/*
 * Offers a public method that deactivates the GameObject holding this component.
 */
using UnityEngine;

public class ObjectDisabler : MonoBehaviour {
	
	public void DisableObject()
	{
		gameObject.SetActive(false);
	}
}
