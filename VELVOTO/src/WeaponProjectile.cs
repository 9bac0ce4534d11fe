using UnityEngine;
using System.Collections;

/// <summary>
/// A shot of the player's weapon. Launch sends it at movementSpeed (unscaled time) to the target's
/// shooting point, following the target while it moves; what it touches reads damage and
/// GetForceDirection.
/// </summary>
public class WeaponProjectile : MonoBehaviour
{
	public int damage;
	public float movementSpeed;
	public WeaponController parentWeapon;

	private Rigidbody _rigidBody;

	public Rigidbody RigidBody
	{
		get { return _rigidBody; }
	}

	/// <summary>
	/// When false the projectile stays where it arrived; a hit or the subclass removes it.
	/// </summary>
	protected virtual bool DestroyOnReachingDestination
	{
		get { return false; }
	}

	protected virtual void Awake()
	{
		_rigidBody = GetComponent<Rigidbody>();
		// A projectile that belongs to a weapon (the shield) sits under it.
		if (parentWeapon == null)
		{
			parentWeapon = GetComponentInParent<WeaponController>();
		}
	}

	/// <summary>
	/// The flight direction scaled by the projectile force multiplier.
	/// </summary>
	public virtual Vector3 GetForceDirection()
	{
		return transform.forward * Constants.Gameplay.DiskForceMultiplier;
	}

	public void Launch(Vector3 startPosition, BaseInteractableObject target)
	{
		transform.position = startPosition;
		StartCoroutine(MoveToTarget(target));
	}

	private IEnumerator MoveToTarget(BaseInteractableObject target)
	{
		Vector3 destination = target.ShootingTargetPosition;
		// MoveTowards lands exactly on the destination, which ends the loop.
		while (transform.position != destination)
		{
			// A destroyed target leaves the projectile heading for its last known position.
			if (target != null)
			{
				destination = target.ShootingTargetPosition;
			}
			transform.LookAt(destination);
			transform.position = Vector3.MoveTowards(transform.position, destination, movementSpeed * Time.unscaledDeltaTime);
			yield return null;
		}

		if (DestroyOnReachingDestination)
		{
			DestroyProjectile();
		}
	}

	public void DestroyProjectile()
	{
		Destroy(gameObject);
	}
}
