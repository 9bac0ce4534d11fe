/*
 * Requires ranged, movement and melee components, caches the ranged and movement ones in Awake
 * before base setup, and adds no behaviour tree of its own.
 */
using SimpleBehaviourTrees;
using UnityEngine;

[RequireComponent(typeof(RangedCombatBehaviours))]
[RequireComponent(typeof(MovementBehaviours))]
[RequireComponent(typeof(MeleeCombatBehaviours))]
public class MobileHybridEnemy : MeleeEnemy
{
	MovementBehaviours _mB;
	RangedCombatBehaviours _rCB;

	public override void Awake()
	{
		_mB  = GetComponent<MovementBehaviours>();
		_rCB = GetComponent<RangedCombatBehaviours>();

		base.Awake();
	}

}
