/*
 * Applies a random impulse to the object's Rigidbody whenever a projectile impact is reported,
 * with each axis between 20 and 40, and logs a warning each time.
 */
using UnityEngine;

public class ForceImpactable : MonoBehaviour, ProjectileImpactable {

    private Rigidbody _rigidBody;

    public void ProjectileImpact()
    {
        Debug.LogWarning("PROJECTILE IMPACT");
        // Requires a Rigidbody on the same object, which Awake caches.
        _rigidBody.AddForce(new Vector3(Random.Range(20f, 40f), Random.Range(20f, 40f), Random.Range(20f, 40f)), ForceMode.Impulse);
    }

	// Use this for initialization
	void Awake () {
        _rigidBody = GetComponent<Rigidbody>();
    }
}
