/*
 * Ranged enemy that runs to a shooting position, aims, and throws once the player is in aim, using
 * movement and ranged components cached in Awake before base setup.
 */
using SimpleBehaviourTrees;
using UnityEngine;

public class MobileShooterEnemy : EnemyBase
{
	private MovementBehaviours _mB;
	private RangedCombatBehaviours _rCB;
	
	public override void Awake()
	{
		_mB  = GetComponent<MovementBehaviours>();
		_rCB = GetComponent<RangedCombatBehaviours>();

		base.Awake();
	}

	protected override BehaviourTreeInstance CreateBehaviour()
	{
		var rootNode = new SelectorNode(_mB.IsInShootingPosition
		                                , new SelectorNode(_rCB.IsPlayerInAim
		                                                   , new ActionNode(_rCB.Throw)
		                                                   , new ActionNode(_rCB.Aim))
		                                , new ActionNode(_mB.RunToShootingPosition));

		return new BehaviourTreeInstance(rootNode, this);
	}

	/// <summary>
	/// Death plays the death animation through the animation controller.
	/// </summary>
	protected override void DeathAnimation()
	{
		_animationController.DieWithAnimation();
	}
}
