/*
 * Large melee henchman that switches between its body collider and a separate melee interactable,
 * keeps a short recovery window after each non-lethal hit, and drops its collider once the player
 * comes close. CreateBehaviour builds a single melee tree and also starts the proximity coroutine,
 * keeping its handle for StopProximityColliderDisabler. Death reuses the base death and then
 * starts a time warp when time is not at normal speed.
 */
using System;
using System.Collections;
using TorbeDor;
using SimpleBehaviourTrees;
using UnityEngine;

public class LargeHenchmenEnemy : MobileMeleeEnemy
{
	public Transform skeletonRoot;


	[SerializeField] protected SpecialMeleeEnemyInteractable _meleeInteractable;

	private bool _isRecoveringAfterHit;
	private Coroutine _colliderDisabler;

	public SpecialMeleeEnemyInteractable MeleeInteractable { get { return _meleeInteractable; } }

	public override void Awake()
	{
		base.Awake();

		healthPoints = Constants.Gameplay.LargeEnemyHealth;
	}

	public void ActivateMeleeMode()
	{
		// Melee mode turns the body collider off and hands over to the melee interactable after
		// RandomizeParent(skeletonRoot); DeactivateMeleeMode only turns the collider back on.
		_collider.enabled = false;

		Debug.LogWarning("Activ. Collider state " + _collider.enabled);
		

		_meleeInteractable.ownerEnemy = this;
		_meleeInteractable.RandomizeParent(skeletonRoot);
		_meleeInteractable.Activate();
	}

	public void DeactivateMeleeMode()
	{
		_collider.enabled = true;
		Debug.LogWarning("Deac. Collider state " + _collider.enabled);
	}

	public bool IsRecoveringAfterHit { get { return _isRecoveringAfterHit; } }

	public override void ReceiveDamage(Vector3 forceDir, int amount)
	{
		StartHitBlinkEffect();
		_forceDirection = forceDir;

		// Damage equal to or above the remaining health kills: with 3 health, a hit of 2 leaves 1
		// and starts recovery, while a hit of 3 calls Die.
		if(amount < healthPoints)
		{
			healthPoints -= amount;

			// The flag is cleared again after EnemyAfterHitRecoveryTime.
			_isRecoveringAfterHit = true;
			Invoke(new Action(() =>
			{
				_isRecoveringAfterHit = false;
			}), Constants.Gameplay.EnemyAfterHitRecoveryTime);
		}
		else
		{
			Die();
		}
	}

	public override void StunPlayer()
	{
		PlayerController.Instance.StunPlayer(Constants.Gameplay.StunByLargeHenchmenDuration);
	}

	protected override BehaviourTreeInstance CreateBehaviour()
	{
		var firstPhaseRootNode = new SelectorNode(_mCB.IsRecoveringAfterDamage
		                                          , new ActionNode(i => new ExecutionResult(true))
		                                          , new SelectorNode(_mB.IsInMeleeAttackPosition
		                                                             , new SelectorNode(_mCB.IsPlayerInAim
		                                                                                , new ActionNode(_mCB.HeavySlomoMeleeCombat)
		                                                                                , new ActionNode(_mCB.Aim))
		                                                             , new ActionNode(_mB.RunToFreeMeleePosition)));

		var instance = new BehaviourTreeInstance(firstPhaseRootNode, this);

		_colliderDisabler = StartCoroutine(ProximityColliderDisabler());

		return instance;
	}

	public override void Die()
	{
		base.Die();

		if(Time.timeScale != 1)
		{
			TimeController.Instance.StartTimeWarp(TimeController.Instance.sloMoFactorCurve, -1f);
		}
	}


	/// <summary>
	/// Checks the distance to the player every 0.1 seconds; once it drops below 3.325 units, the
	/// collider is disabled and the loop ends, and nothing here turns it back on.
	/// </summary>
	IEnumerator ProximityColliderDisabler()
	{
		bool isDone = false;
		while(!isDone)
		{
			float dist = Vector3.Distance(controlledBody.transform.position, PlayerController.Instance.transform.position);

			if(dist < 3.325f)
			{
				_collider.enabled = false;

				isDone = true;
			}

			yield return new WaitForSeconds(0.1f);
		}
	}


	public void StopProximityColliderDisabler()
	{
		StopCoroutine(_colliderDisabler);
	}
}
