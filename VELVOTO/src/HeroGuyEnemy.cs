/*
 * Builds the HeroGuy boss's behaviour tree from its movement and ranged-combat components and
 * handles its death. Awake caches those components and sets the taunt and intro timings before
 * base setup, so CreateBehaviour must run after it. IsInFinalPhase is read when the tree is built,
 * so it fixes the tree's shape: only outside the final phase does an outer alive check with
 * taunt-and-flee sequences wrap the fight. Die also branches on the phase, either freezing the
 * enemy in place itself or deferring to the base death.
 */
using TorbeDor;
using SimpleBehaviourTrees;
using UnityEngine;

public class HeroGuyEnemy : BossEnemy
{
	[SerializeField] private Transform _shieldReturnTransform;

	protected SpacemanMovementBehaviours _sMB;
	protected HeroGuyRangedCombatBehaviours _hRCB;

	/// <summary>
	/// Each SelectorNode here takes a check and two branches, the first run when the check holds,
	/// and SequencerNode runs its array in order. The attack and go-back arrays appear in both tree
	/// shapes, and the two taunt arrays only in the non-final one.
	/// </summary>
	protected override BehaviourTreeInstance CreateBehaviour()
	{
		// Ranged turn: aim, run the range attack sequence, and call SwitchCombatStage only after
		// both.
		var attackActionNodes = new[]
		                        {
			                        new ActionNode(_hRCB.Aim)
			                        , new ActionNode(_hRCB.RangeAttackSequence)
			                        , new ActionNode(SwitchCombatStage)
		                        };

		// Used once the melee cycle limit is reached; here the stage switch comes before the jump
		// back, unlike the ranged array where it comes last.
		var goBackActionNodes = new[]
		                        {
			                        new ActionNode(SwitchCombatStage)
			                        , new ActionNode(_sMB.JumpBack)
		                        };

		// Both taunt arrays aim, taunt and end with RunToFleePositionAndDestroy; this one starts
		// with a jump to the closest retreat position, the next one with WaitForTheShield.
		var tauntActionNodes = new[]
		                        {
			                        new ActionNode(_sMB.JumpToClosestRetreatPosition)
			                        , new ActionNode(_hRCB.Aim)
			                        , new ActionNode(_sMB.PerformTaunt)
			                        , new ActionNode(_sMB.RunToFleePositionAndDestroy)
		                        };

		var tauntNoShieldActionNodes = new[]
		                               {
			                               new ActionNode(_hRCB.WaitForTheShield)
			                               , new ActionNode(_hRCB.Aim)
			                               , new ActionNode(_sMB.PerformTaunt)
			                               , new ActionNode(_sMB.RunToFleePositionAndDestroy)
		                               };

		SelectorNode rootNode;
		// When _hRCB.IsAlive fails, the boss stops fighting and picks a taunt array by whether it
		// is at a melee attack position.
		if(!IsInFinalPhase)
		{
			// While recovering after damage, the tree runs an action that only reports success, so
			// no move or attack starts on that pass.
			rootNode = new SelectorNode(_hRCB.IsAlive
			                            , new SelectorNode(_mCB.IsRecoveringAfterDamage
			                                               , new ActionNode(i => new ExecutionResult(true))
			                                               , new SelectorNode(IsInMeleeStage
			                                                                  , new SelectorNode(_sMB.IsInMeleeAttackPosition
			                                                                                     , new SelectorNode(HasReachedMeleeCyclesLimit
			                                                                                                        , new SequencerNode(goBackActionNodes)
			                                                                                                        , new SelectorNode(_mCB.IsPlayerInAim
			                                                                                                                           , new ActionNode(_mCB.BossSlomoMeleeCombat)
			                                                                                                                           , new ActionNode(_mCB.Aim)))
			                                                                                     , new ActionNode(_sMB.RunToArbitraryMeleePosition))
			                                                                  , new SelectorNode(_sMB.IsInRangedPosition
			                                                                                     , new SequencerNode(attackActionNodes)
			                                                                                     , new SelectorNode(_sMB.HasRangePositionSelected
			                                                                                                        , new ActionNode(_sMB.RunToSelectRangePosition)
			                                                                                                        , new ActionNode(_sMB.GetRandomAvailibleRangedPosition)))))
				             , new SelectorNode(_sMB.IsInMeleeAttackPosition
				                                , new SequencerNode(tauntActionNodes)
				                                , new SequencerNode(tauntNoShieldActionNodes)));
		}
		else
		{
			// Final phase: the same fight subtree without the alive gate, so neither taunt array
			// is ever run.
			rootNode = new SelectorNode(_mCB.IsRecoveringAfterDamage
			                            , new ActionNode(i => new ExecutionResult(true))
			                            , new SelectorNode(IsInMeleeStage
			                                               , new SelectorNode(_sMB.IsInMeleeAttackPosition
			                                                                  , new SelectorNode(HasReachedMeleeCyclesLimit
			                                                                                     , new SequencerNode(goBackActionNodes)
			                                                                                     , new SelectorNode(_mCB.IsPlayerInAim
			                                                                                                        , new ActionNode(_mCB.BossSlomoMeleeCombat)
			                                                                                                        , new ActionNode(_mCB.Aim)))
			                                                                  , new ActionNode(_sMB.RunToArbitraryMeleePosition))
			                                               , new SelectorNode(_sMB.IsInRangedPosition
			                                                                  , new SequencerNode(attackActionNodes)
			                                                                  , new SelectorNode(_sMB.HasRangePositionSelected
			                                                                                     , new ActionNode(_sMB.RunToSelectRangePosition)
			                                                                                     , new ActionNode(_sMB.GetRandomAvailibleRangedPosition)))));
		}

		return new BehaviourTreeInstance(rootNode, this);
	}

	public override void Die()
	{
		// Outside the final phase, death is handled here without base.Die(), and _bDied makes any
		// later call do nothing.
		if(!IsInFinalPhase)
		{
			if(!_bDied)
			{
				// A shield still on its way back is reparented to its default transform before the
				// behaviour coroutines below are stopped.
				if(_hRCB.Shield.ShieldStatus == EHeroGuyShiledStatus.ReturningBack)
				{
					_hRCB.ParentShieldToDefaultTransform();
				}

				// If time is not at normal speed, a time warp along the slow-motion curve is
				// started with -1f.
				if(Time.timeScale != 1)
				{
					TimeController.Instance.StartTimeWarp(TimeController.Instance.sloMoFactorCurve, -1f);
				}

				_bDied           = true;
				healthPoints     = 0;
				_collider.enabled = false;

				// Stops coroutines on every BehavioursBase on this object.
				var comps = GetComponents<BehavioursBase>();
				for(int i = 0; i < comps.Length; i++)
				{
					comps[i].StopAllCoroutines();
				}

				var agt = controlledBody.GetComponent<NavMeshAgent>();

				// Only a moving agent is touched: Stop and ResetPath drop its path, and Resume
				// leaves it able to take later commands.
				if(agt.velocity != Vector3.zero)
				{
					agt.Stop();
					agt.ResetPath();
					agt.Resume();
				}

				if(_behaviourTreeInstance != null)
				{
					_behaviourTreeInstance.CompletedAsync();
				}
			}
		}
		else
		{
			// Final phase: the shield return point is reset to its parent's origin before the base
			// death runs.
			_shieldReturnTransform.localPosition = Vector3.zero;
			base.Die();
		}
	}

	public override void Awake()
	{
		_hRCB                                 = GetComponent<HeroGuyRangedCombatBehaviours>();
		_sMB                                  = GetComponent<SpacemanMovementBehaviours>();
		_sMB.tauntWaitDuration  = Constants.Animations.HeroGuyTauntAnimationDuration;
		_bossIntroWaitTime                    = Constants.Animations.HeroGuyIntroDuration;
		
		base.Awake();

		// Set after base.Awake(); bossPhase is cast to an index into HeroGuyHealth, so every phase
		// value needs an entry there.
		healthPoints = Constants.Gameplay.HeroGuyHealth[(int)bossPhase];
	}
}
