/*
 * A cougar attack projectile that carries a left, right or center slash effect and an impact
 * effect. Awake sets speed and damage from gameplay constants, hides every effect and schedules
 * destruction after 2.5 real-time seconds. The launcher then turns on the slash it needs. Touching
 * anything not tagged PlayerCharacter shows the impact and plays a hit sound, and reaching the
 * destination also destroys the projectile.
 */
using UnityEngine;
using System.Collections;
using TorbeDor;

public class CougarProjectile : WeaponProjectile
{
	[SerializeField]
	private GameObject _leftSlash;

	[SerializeField]
	private GameObject _rightSlash;

	[SerializeField]
	private GameObject _centerSlash;

	[SerializeField]
	private GameObject _impact;

	protected override bool DestroyOnReachingDestination
	{
		get
		{
			return true;
		}
	}

	private void Awake()
	{
		base.Awake();
		movementSpeed = Constants.Gameplay.CougarProjectileMovementSpeed;
		damage = Constants.Gameplay.CougarProjectileDamage;

		_leftSlash.SetActive(false);
		_rightSlash.SetActive(false);
		_centerSlash.SetActive(false);
		_impact.SetActive(false);

		// The timeout uses real time, so it holds during slow motion even if the projectile never
		// arrives.
		StartCoroutine(DestroyRoutine());
	}

	private void OnTriggerEnter(Collider other)
	{
		// Colliders tagged PlayerCharacter give no impact effect or sound.
		if(other.tag != "PlayerCharacter")
		{
			_impact.SetActive(true);
			ATManager.Instance.PlayHit(transform.position);
		}
	}

	private IEnumerator DestroyRoutine()
	{
		yield return new WaitForSecondsRealtime(2.5f);
		DestroyProjectile();
	}

	public void InitializeSlashEffect(ESlashType slashType)
	{
		switch(slashType)
		{
			case ESlashType.Left:
				_leftSlash.SetActive(true);
				break;
			case ESlashType.Right:
				_rightSlash.SetActive(true);
				break;
			case ESlashType.Center:
				_centerSlash.SetActive(true);
				break;
		}
	}

	public void InitializeImpactEffect()
	{
		_impact.SetActive(true);
	}

	public override Vector3 GetForceDirection()
	{
		// The force follows the flight direction at magnitude 20, since forward is a unit vector.
		return transform.forward * 20;
	}
}
