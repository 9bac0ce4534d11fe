/*
 * Snaps to its parent's origin when enabled, and destroys its object once disabled.
 */
using UnityEngine;

public class TutorialSelfDestroyHint : MonoBehaviour
{
    void OnEnable()
    {
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }

	void OnDisable ()
    {
        Destroy(gameObject);
	}
}
