/*
 * Boss enemy whose behaviour tree depends on whether it is in its final phase, plus switches for
 * its laser, thruster and charge-effect objects. Awake looks up the ranged and movement behaviour
 * components and sets intro, taunt and phase values before base.Awake. After base.Awake it reads
 * health from the phase table and casts the animation controller. CreateBehaviour reads _sRCB and
 * _sMB, so its nodes only work once Awake has filled those fields.
 */
using UnityEngine;
using SimpleBehaviourTrees;

public class SpaceManEnemy : BossEnemy {
    // Hand lasers
    public GameObject rightHandLaser;
    public GameObject leftHandLaser;
    // Thruster effects
    public GameObject[] footThrusters;
    public GameObject[] handThrusters;

    public GameObject laserChargeEffectsLeft;
    public GameObject laserChargeEffectsRight;

    // Behaviour helpers
    protected SpacemanMovementBehaviours _sMB;
    protected SpaceManRangedCombatBehaviours _sRCB;

    protected SpaceManBossAnimationController _spaceManAnimationController;

    protected override BehaviourTreeInstance CreateBehaviour() {
        // Ends by calling SwitchCombatStage, so a finished ranged attack hands control to that
        // stage switch.
        BehaviourTreeNode stageTwoRangedCombatSequence = new SequencerNode(new BehaviourTreeNode[] {
            new ActionNode(_sRCB.Aim),
            new ActionNode(_sRCB.RangeAttackSequence),
            new ActionNode(SwitchCombatStage)
        });

        // Runs SwitchCombatStage first and then JumpBack. The tree chooses it once
        // HasReachedMeleeCyclesLimit holds.
        BehaviourTreeNode stageTwoMeleeCombatSequence = new SequencerNode(new BehaviourTreeNode[] {
            new ActionNode(SwitchCombatStage),
            new ActionNode(_sMB.JumpBack)
        });

        // Used in the initial phase only while the ranged helper is not alive and the boss is at a
        // melee position: it retreats, aims, taunts, then runs off and is destroyed.
        BehaviourTreeNode combatSequence = new SequencerNode(
            new ActionNode(_sMB.JumpToClosestRetreatPosition),
            new ActionNode(_sRCB.Aim),
            new ActionNode(_sMB.PerformTaunt),
            new ActionNode(_sMB.RunToFleePositionAndDestroy)
        );

        // Same as combatSequence but without the jump to a retreat position, for when the boss is
        // not at a melee position.
        BehaviourTreeNode meleeModeCombatSequence = new SequencerNode(
            new ActionNode(_sRCB.Aim),
            new ActionNode(_sMB.PerformTaunt),
            new ActionNode(_sMB.RunToFleePositionAndDestroy)
        );

        // Each SelectorNode below is given a check followed by two branches, and the check picks
        // which branch runs.
        BehaviourTreeNode node;
        // Initial phase
        if (!IsInFinalPhase) {
            // The initial phase wraps the shared stage logic in _sRCB.IsAlive. Once that check
            // fails, the boss falls through to the retreat-and-flee sequences.
            node = new SelectorNode(
                _sRCB.IsAlive,
                new SelectorNode(
                    _mCB.IsRecoveringAfterDamage,
                    new ActionNode(i => new ExecutionResult(true)),
                    new SelectorNode(
                        IsInMeleeStage,
                        new SelectorNode(
                            _sMB.IsInMeleeAttackPosition,
                            new SelectorNode(
                                HasReachedMeleeCyclesLimit,
                                stageTwoMeleeCombatSequence,
                                new SelectorNode(
                                    _mCB.IsPlayerInAim,
                                    new ActionNode(_mCB.BossSlomoMeleeCombat),
                                    new ActionNode(_mCB.Aim)
                                )
                            ),
                            new ActionNode(_sMB.RunToArbitraryMeleePosition)
                        ),
                        new SelectorNode(
                            _sMB.IsInRangedPosition,
                            stageTwoRangedCombatSequence,
                            new SelectorNode(
                                _sMB.HasRangePositionSelected,
                                new ActionNode(_sMB.RunToSelectRangePosition),
                                new ActionNode(_sMB.GetRandomAvailibleRangedPosition)
                            )
                        )
                    )
                ),
                new SelectorNode(
                    _sMB.IsInMeleeAttackPosition,
                    combatSequence,
                    meleeModeCombatSequence
                )
            );
        }
        else {
            // Last Phase
            node = new SelectorNode(
                _mCB.IsRecoveringAfterDamage,
                new ActionNode(i => new ExecutionResult(true)),
                new SelectorNode(
                    IsInMeleeStage,
                    new SelectorNode(
                        _sMB.IsInMeleeAttackPosition,
                        new SelectorNode(
                            HasReachedMeleeCyclesLimit,
                            stageTwoMeleeCombatSequence,
                            new SelectorNode(
                                _mCB.IsPlayerInAim,
                                new ActionNode(_mCB.BossSlomoMeleeCombat),
                                new ActionNode(_mCB.Aim)
                            )
                            ),
                        new ActionNode(_sMB.RunToArbitraryMeleePosition)
                        ),
                    new SelectorNode(
                            _sMB.IsInRangedPosition,
                            stageTwoRangedCombatSequence,
                            new SelectorNode(
                                _sMB.HasRangePositionSelected,
                                new ActionNode(_sMB.RunToSelectRangePosition),
                                new ActionNode(_sMB.GetRandomAvailibleRangedPosition)
                            )
                        )
                    )
            );
        }
          
        return new BehaviourTreeInstance(node, this);
	}

    // Turns hand laser on and off
    public void ActivateLaser(bool rightHand) {
        // Only switches one laser on. DeactivateLasers is the only way to turn them off, and it
        // turns both off together.
        if (rightHand) {
            rightHandLaser.SetActive(true);
        }
        else {
            leftHandLaser.SetActive(true);
        }
    }

    public void DeactivateLasers() {
        rightHandLaser.SetActive(false);
        leftHandLaser.SetActive(false);
    }

    // Turns thrusters on and off (hand and foot)
    public void SetAllThrustersActive(bool active) {
        // Both loops do nothing if their array is empty. A null array or a null element throws.
        for (int i = 0; i < footThrusters.Length; i++) {
            footThrusters[i].SetActive(active);
        }

        for (int i = 0; i < handThrusters.Length; i++) {
            handThrusters[i].SetActive(active);
        }
    }

    // Turns hand thrusters on and off
    public void SetHandThrustersActive(bool active) {
        // Hand thrusters only. SetAllThrustersActive also covers these.
        for (int i = 0; i < handThrusters.Length; i++) {
            handThrusters[i].SetActive(active);
        }
    }

    // Turns foot thrusters on and off
    public void SetFootThrustersActive(bool active) {
        for (int i = 0; i < footThrusters.Length; i++) {
            footThrusters[i].SetActive(active);
        }
    }

    // Turns laser charge fx on and off
    public void SetChargeEffectActive(bool rightHand, bool active) {
        // Toggles only the charge effect for the given hand.
        if (rightHand) {
            laserChargeEffectsRight.SetActive(active);
        }
        else {
            laserChargeEffectsLeft.SetActive(active);
        }
    }

    public override void Die() {
        // Both charge effects are switched off before base.Die runs, so neither is left showing.
        SetChargeEffectActive(true, false);
        SetChargeEffectActive(false, false);

        base.Die();
    }

    public override void Awake() {
        // These components are fetched before base.Awake, so the behaviour fields are already set
        // when the base class runs.
        _sRCB = GetComponent<SpaceManRangedCombatBehaviours>();
        _sMB = GetComponent<SpacemanMovementBehaviours>();

        _sMB.tauntWaitDuration = Constants.Animations.SpaceManTauntAnimationDuration;

        _bossIntroWaitTime = Constants.Animations.SpaceManIntroDuration;

        // The final phase is the last index of the health table. For example, three entries give
        // phase 2.
        _bossFinalPhase = Constants.Gameplay.SpaceManHealth.Length - 1;

        base.Awake();

        // Runs after base.Awake and uses bossPhase as an index into the same health table.
        healthPoints = Constants.Gameplay.SpaceManHealth[(int)bossPhase];
        // The `as` cast leaves this field null if the controller is not a
        // SpaceManBossAnimationController.
        _spaceManAnimationController = _animationController as SpaceManBossAnimationController;
    }
}
