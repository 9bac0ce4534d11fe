/*
 * A blaster shot that takes its speed and damage from gameplay constants in Awake and reports
 * forward times 20 as its force direction. On entering any trigger not tagged PlayerCharacter it
 * plays the hit sound at its position, swaps flight effect for impact effect and calls
 * DestroyProjectile half a second later.
 */
using UnityEngine;
using TorbeDor;

public class BlasterProjectile : WeaponProjectile
{
	public GameObject projectileEffect;
	public GameObject impactEffect;

	public override Vector3 GetForceDirection()
	{
		return transform.forward*20;
	}

	protected override void Awake()
	{
		base.Awake();
		movementSpeed = Constants.Gameplay.BlasterBeamMovementSpeed;
		this.damage = Constants.Gameplay.BlasterBeamDamage;
	}

	void OnTriggerEnter(Collider other) {
		if (other.tag != "PlayerCharacter") {
			Singleton<ATManager>.Instance.PlayHit(this.transform.position);

			StopAllCoroutines();
			// The collider goes off so the spent shot hits nothing more before it is destroyed.
			GetComponent<Collider>().enabled = false;
			projectileEffect.SetActive (false);
			impactEffect.SetActive (true);
			Invoke ("DestroyProjectile", 0.5f);
		}
	}
}
