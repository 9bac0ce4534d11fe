/*
 * Shield disk projectile that takes its force from directions queued on its parent shield and uses
 * fixed disk speed and damage.
 */
using UnityEngine;


public class ShieldProjectile : WeaponProjectile
{
	public override Vector3 GetForceDirection(){
		ShieldController shield = parentWeapon as ShieldController;
		if(shield.ThrowForcesDirections.Count == 0){
			return Vector3.zero;
		}
		// Each call consumes one queued direction.
		return shield.ThrowForcesDirections.Dequeue () * Constants.Gameplay.DiskForceMultiplier;
	}

	protected override void Awake ()
	{
		base.Awake ();
		movementSpeed = Constants.Gameplay.DiskMovementSpeed;
		damage = Constants.Gameplay.DiskDamage;
	
	}

}
