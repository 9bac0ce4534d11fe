using UnityEngine;


public class ShieldProjectile : WeaponProjectile
{
	public override Vector3 GetForceDirection(){
		ShieldController shield = parentWeapon as ShieldController;
		if(shield.ThrowForcesDirections.Count == 0){
			return Vector3.zero;
		}
		// Each throw direction is consumed once and scaled by 20; with an empty queue no force is
		// applied.
		return shield.ThrowForcesDirections.Dequeue () * 20;
	}

	protected override void Awake ()
	{
		base.Awake ();
		movementSpeed = 30;
		damage = 100;
	
	}

}
