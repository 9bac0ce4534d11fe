/*
 * Extends the large henchman enemy with boss phases and a two-stage melee and ranged attack
 * pattern that behaviour-tree nodes query and toggle through the condition-action functions. The
 * stage starts as ranged and flips each time SwitchCombatStage runs. A public melee cycle counter,
 * which this class never increments, is compared against a limit of three. Before the final phase,
 * Die only freezes the boss: its collider is turned off, behaviour coroutines are stopped and the
 * tree's action is completed, without calling the base death. DestroyBossInstance then tears the
 * boss down and reports the death to the gameplay manager.
 */
using SimpleBehaviourTrees;
using TorbeDor;
using System;
using UnityEngine;

public abstract class BossEnemy : LargeHenchmenEnemy
{
    public Animator _characterAnimator;
    public BossPhases bossPhase;

    [HideInInspector]
    public int currentMeleeSequenceCycle;
    private AttackPatternStage _attackPatternStage = AttackPatternStage.Ranged;
    private int _meleeSequenceCycles = 3;
    protected float _bossIntroWaitTime = 3f;
    /// <summary>
    /// Index of the final phase, compared against the int value of bossPhase; the default is 2, and
    /// subclasses may replace it.
    /// </summary>
    protected int _bossFinalPhase = 2;

    private enum AttackPatternStage
    {
        Melee,
        Ranged
    }

    public int MeleeSequenceCycles
    {
        get { return _meleeSequenceCycles; }
    }

    public float BossIntroWaitTime
    {
        get { return _bossIntroWaitTime; }
    }

    public bool IsInFinalPhase
    {
        // With the default of 2, a bossPhase whose enum value is 2 counts as final and any other
        // value does not.
        get { return (int)bossPhase == _bossFinalPhase; }
    }

    public override void Die()
    {
        if (!IsInFinalPhase)
        {
            if (!_bDied)
            {
                // Restores the first material's emission color to its saved initial value.
                _meshRenderer.materials[0].SetColor("_EmissionColor", _initialColor);

                // A time warp is started only while the time scale is currently altered.
                if (Time.timeScale != 1f) BaseBehaviourSingleton<TimeController>.Instance.StartTimeWarp(BaseBehaviourSingleton<TimeController>.Instance.sloMoFactorCurve, -1f, 0.75f);

                _bDied = true;
                healthPoints = 0;

                _collider.enabled = false;

                // Stops every coroutine on each behaviour component, so no running action keeps
                // moving or attacking the frozen boss.
                var behaviours = GetComponents<BehavioursBase>();

                for (int i = 0; i < behaviours.Length; i++)
                {
                    behaviours[i].StopAllCoroutines();
                }

                var navAgent = controlledBody.GetComponent<UnityEngine.NavMeshAgent>();

                if (navAgent.velocity != Vector3.zero)
                {
                    // Primero paramos, para que asi no se bloquee por ir a muchas velocidades
                    navAgent.Stop();
                    // Reseteamos el nav mesh, para que no redirija al actor
                    navAgent.ResetPath();
                    // Reproducimos de nuevo el componente para que pueda seguir haciendo ragdoll
                    navAgent.Resume();
                }

                if (_behaviourTreeInstance != null)
                {
                    // Completes the tree's pending asynchronous action, since the coroutine that
                    // would have done so was just stopped.
                    _behaviourTreeInstance.CompletedAsync();
                }
            }
        }
        else
        {
            // In the final phase the base class death handles everything.
            base.Die();
        }
    }

    public void DestroyBossInstance()
    {
        if (_behaviourTreeInstance != null)
        {
            _behaviourTreeInstance.Completed = true;
        }

        // Unlike Die, this also calls OnActorDie on each behaviour after stopping its coroutines.
        var behaviours = GetComponents<BehavioursBase>();

        for (int i = 0; i < behaviours.Length; i++)
        {
            behaviours[i].StopAllCoroutines();
            behaviours[i].OnActorDie();
        }

        // The death is reported by EnemyID before the controlled body is destroyed.
        GameplayManager.Instance.OnEnemyDeath(EnemyID);
        Destroy(controlledBody);
    }

    public override void Awake()
    {
        base.Awake();
    }

    #region Condition-Action functions
    public ExecutionResult IsInMeleeStage(BehaviourTreeInstance instance)
    {
        if (_attackPatternStage == AttackPatternStage.Melee)
        {
            return new ExecutionResult(true);
        }
        else
        {
            return new ExecutionResult(false);
        }
    }

    public ExecutionResult SwitchCombatStage(BehaviourTreeInstance instance)
    {
        if (_attackPatternStage == AttackPatternStage.Melee)
        {
            // Leaving melee also switches melee mode off on the animation controller and in the
            // enemy; entering melee needs no extra call.
            _animationController.SetMeleeMode(false);
            DeactivateMeleeMode();
            _attackPatternStage = AttackPatternStage.Ranged;
        }
        else
        {
            _attackPatternStage = AttackPatternStage.Melee;
        }

        return new ExecutionResult(true);
    }

    public ExecutionResult HasReachedMeleeCyclesLimit(BehaviourTreeInstance instance)
    {
        // This check has a side effect. Once the counter reaches the limit (3 by default), it is
        // reset to 0 and true is returned. For example, a counter of 3 gives true, and the next
        // check, now at 0, gives false.
        if (currentMeleeSequenceCycle < _meleeSequenceCycles)
        {
            return new ExecutionResult(false);
        }
        else
        {
            currentMeleeSequenceCycle = 0;
            return new ExecutionResult(true);
        }
    }
    #endregion

    public void PlayIntro()
    {
        (_animationController as LargeHenchmenAnimationController).Intro();
    }
}
