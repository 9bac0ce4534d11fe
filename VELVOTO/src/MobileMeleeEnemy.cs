/*
 * Melee enemy that moves: Awake caches MovementBehaviours and switches the ragdoll off before base
 * setup.
 */
using SimpleBehaviourTrees;
using UnityEngine;

[RequireComponent(typeof(MeleeCombatBehaviours))]
[RequireComponent(typeof(MovementBehaviours))]
public class MobileMeleeEnemy : MeleeEnemy
{
	protected MovementBehaviours _mB;

	public override void Awake()
	{
		_mB  = GetComponent<MovementBehaviours>();
		EnableRagdoll(false);

		base.Awake();
	}

	protected override BehaviourTreeInstance CreateBehaviour()
	{
		// At a melee attack position it attacks if the player is in aim and otherwise aims;
		// anywhere else it runs to a free melee position.
		var rootNode = new SelectorNode(_mB.IsInMeleeAttackPosition
		                                , new SelectorNode(_mCB.IsPlayerInAim
		                                                   , new ActionNode(_mCB.Attack)
		                                                   , new ActionNode(_mCB.Aim))
		                                , new ActionNode(_mB.RunToFreeMeleePosition));

		return new BehaviourTreeInstance(rootNode, this);
	}
}
