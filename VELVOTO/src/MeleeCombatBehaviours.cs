/*
 * Behaviour-tree actions and conditions for melee enemies, with extra handling for
 * LargeHenchmenEnemy and BossEnemy. An action that starts work checks instance.HasToStart(), gives
 * instance.WaitUntil a lambda that launches a coroutine, and returns a true result. The coroutine
 * later calls instance.CompletedAsync(). Slow motion runs through the TimeController singleton. A
 * dot product between the camera's view direction and the enemy's ShootingTarget decides when a
 * slow-motion punch begins and ends. TriggerSlomoEffect stores a look-tracking coroutine in a
 * field, and PunchingRoutine's large-enemy branch stops it.
 */
using System.Collections;
using UnityEngine;
using SimpleBehaviourTrees;
using TorbeDor;

// This class describe what behaviours melee combat enemies can perform
public class MeleeCombatBehaviours : CombatBehaviours
{
    /// <summary>
    /// Handle of the TrackWherePlayerLooks coroutine. Each TriggerSlomoEffect call overwrites it,
    /// and PunchingRoutine stops it on its large-controller branch.
    /// </summary>
    Coroutine _trackWherePlayerLooksRoutine;
    #region Behaviours

    /// <summary>
    /// Launches PunchingRoutine only when the instance has to start. Every call returns true, so
    /// the finish comes from the routine calling CompletedAsync.
    /// </summary>
    public ExecutionResult Attack(BehaviourTreeInstance instance)
    {
        if (instance.HasToStart())
        {
            instance.WaitUntil(() =>
            {
                StartCoroutine(PunchingRoutine(instance));
            });
        }

        return new ExecutionResult(true);
    }
    public ExecutionResult TriggerSlomoEffect(BehaviourTreeInstance instance)
    {
        // The warp and the look tracker start on every call, outside the HasToStart check,
        // whatever the enemy type.
        BaseBehaviourSingleton<TimeController>.Instance.StartTimeWarp(BaseBehaviourSingleton<TimeController>.Instance.sloMoFactorCurve, 1.0f, 1.0f);
        _trackWherePlayerLooksRoutine = StartCoroutine(TrackWherePlayerLooks());

        // Only a LargeHenchmenEnemy enters melee mode, punches and waits for the player's
        // response. Any other enemy returns true right after the warp starts.
        if (_enemyBase is LargeHenchmenEnemy)
        {
            LargeHenchmenEnemy enemy = _enemyBase as LargeHenchmenEnemy;
            enemy.ActivateMeleeMode();

            _animationController.FistsPunch();

            if (instance.HasToStart())
            {
                instance.WaitUntil(() =>
                {
                    StartCoroutine(WaitForPlayersResponce(instance));
                });
            }
        }

        return new ExecutionResult(true);
    }

    /// <summary>
    /// Polls once per frame until the timer set to EnemyWaitForPlayerResponceTime stops or the
    /// large enemy starts recovering from a hit, whichever comes first. It then stops the timer and
    /// completes the instance. For any other enemy type it yields one frame and ends without
    /// calling CompletedAsync.
    /// </summary>
    IEnumerator WaitForPlayersResponce(BehaviourTreeInstance instance)
    {
        if (_enemyBase is LargeHenchmenEnemy)
        {
            LargeHenchmenEnemy largeEnemy = _enemyBase as LargeHenchmenEnemy;

            GameTimer gameTimer = new GameTimer(this);
            gameTimer.StartTimer(Constants.Gameplay.EnemyWaitForPlayerResponceTime);
            while (gameTimer.IsRunning && !largeEnemy.IsRecoveringAfterHit)
            {
                yield return null;
            }
            gameTimer.StopTimer();

            instance.CompletedAsync();
            yield break;
        }
        yield return null;
    }

    /// <summary>
    /// Condition node: true only while a LargeHenchmenEnemy is recovering from a hit; other enemy
    /// types give false.
    /// </summary>
    public ExecutionResult IsRecoveringAfterDamage(BehaviourTreeInstance instance)
    {
        if (_enemyBase is LargeHenchmenEnemy)
        {
            LargeHenchmenEnemy enemy = _enemyBase as LargeHenchmenEnemy;
            return new ExecutionResult(enemy.IsRecoveringAfterHit);
        }
        else
        {
            return new ExecutionResult(false);
        }
    }
    #endregion // Behaviours

    #region Coroutines

    /// <summary>
    /// With the large controller it ends the attack and starts a warp with -1 as its second
    /// argument only if none is running. It then stops the look tracker and waits one real-time
    /// second, a wait that slow motion does not stretch. Other controllers punch and wait 1.5 real
    /// seconds. Both branches then complete the instance.
    /// </summary>
    IEnumerator PunchingRoutine(BehaviourTreeInstance instance)
    {
        if (_animationController is LargeHenchmenAnimationController)
        {
            LargeHenchmenAnimationController animationController = _animationController as LargeHenchmenAnimationController;
            animationController.FinishAttack();
            if (!BaseBehaviourSingleton<TimeController>.Instance.IsTimeWarpRunning)
            {
                Debug.LogWarning("TW: Large Hench combat " + Time.timeSinceLevelLoad);
                BaseBehaviourSingleton<TimeController>.Instance.StartTimeWarp(BaseBehaviourSingleton<TimeController>.Instance.sloMoFactorCurve, -1.0f, 1.0f);
            }
            StopCoroutine(_trackWherePlayerLooksRoutine);
            yield return new WaitForSecondsRealtime(1.0f);
        }
        else
        {
            _animationController.FistsPunch();
            yield return new WaitForSecondsRealtime(1.5f);
        }
        instance.CompletedAsync();
    }

    /// <summary>
    /// The camera's unit forward dotted with the unit direction to the ShootingTarget is the cosine
    /// of the angle between them. It is 1 when the target is dead centre, 0 at 90 degrees and
    /// negative behind the camera. The condition passes at or above
    /// RequiredPlayerLookEnemyPositionDotProductAbs.
    /// </summary>
    public ExecutionResult IsPlayerLookingAtEnemy(BehaviourTreeInstance instance)
    {
        float dot = Vector3.Dot(PersistentCameraManager.Instance.MainCamera.transform.forward, (_enemyBase.ShootingTarget.position - PersistentCameraManager.Instance.MainCamera.transform.position).normalized);
        if (dot >= Constants.Gameplay.RequiredPlayerLookEnemyPositionDotProductAbs)
        {
            return new ExecutionResult(true);
        }
        return new ExecutionResult(false);
    }

    IEnumerator TrackWherePlayerLooks()
    {
        // Sampled before the loop, so if the player already looks away the loop is skipped and the
        // warp below starts at once.
        float dot = Vector3.Dot(PersistentCameraManager.Instance.MainCamera.transform.forward, (_enemyBase.ShootingTarget.position - PersistentCameraManager.Instance.MainCamera.transform.position).normalized);
        // Runs while the target lies within about 37 degrees of the view centre.
        while (dot >= Constants.Gameplay.RequiredPlayerLookEnemyPositionDotProductAbs)
        {
            dot = Vector3.Dot(PersistentCameraManager.Instance.MainCamera.transform.forward, (_enemyBase.ShootingTarget.position - PersistentCameraManager.Instance.MainCamera.transform.position).normalized);
            yield return new WaitForEndOfFrame();
        }

        // Reached once the player looks away; this warp passes -1 and 2.0 where the start warp
        // passed 1.0 and 1.0.
        BaseBehaviourSingleton<TimeController>.Instance.StartTimeWarp(BaseBehaviourSingleton<TimeController>.Instance.sloMoFactorCurve, -1.0f, 2.0f);
        yield return null;
    }


    public ExecutionResult HeavySlomoMeleeCombat(BehaviourTreeInstance instance)
    {
        if(instance.HasToStart())
        {
            instance.WaitUntil(() =>
            {
                StartCoroutine(HeavySlomoMeleeCombatRoutine(instance));
            });
        }

        return new ExecutionResult(true);
    }

    /// <summary>
    /// Repeats slow-motion punch rounds until the large enemy's health is zero or less, then
    /// completes the instance. If a type check fails, it logs an error and ends without
    /// CompletedAsync.
    /// </summary>
    IEnumerator HeavySlomoMeleeCombatRoutine(BehaviourTreeInstance instance)
    {
        if (!(_enemyBase is LargeHenchmenEnemy))
        {
            Debug.LogError("Slomo Melee Combat Routine could be called only for objects of type LargeHenchmenEnemy");
            yield break;
        }

        if (!(_animationController is LargeHenchmenAnimationController))
        {
            Debug.LogError("Slomo Melee Combat Routine could be called only for objects with animation controller of type LargeHenchmenAnimationController");
            yield break;
        }

        LargeHenchmenAnimationController largeHechAnimationController = _animationController as LargeHenchmenAnimationController;
        LargeHenchmenEnemy enemy = _enemyBase as LargeHenchmenEnemy;

        enemy.StopProximityColliderDisabler();
        while (enemy.GetHealthPoints > 0.0f)
        {
            float dot = Vector3.Dot(PersistentCameraManager.Instance.MainCamera.transform.forward, (_enemyBase.ShootingTarget.position - PersistentCameraManager.Instance.MainCamera.transform.position).normalized);
            // Rechecked every frame, so a round waits while the player looks away or is in either
            // super state.
            while (dot < Constants.Gameplay.RequiredPlayerLookEnemyPositionDotProductAbs || BaseBehaviourSingleton<PlayerController>.Instance.IsInSuperTargeting || BaseBehaviourSingleton<PlayerController>.Instance.IsPerformingSuperPower)
            {
                dot = Vector3.Dot(PersistentCameraManager.Instance.MainCamera.transform.forward, (_enemyBase.ShootingTarget.position - PersistentCameraManager.Instance.MainCamera.transform.position).normalized);
                yield return null;
            }
            BaseBehaviourSingleton<TimeController>.Instance.StartTimeWarp(BaseBehaviourSingleton<TimeController>.Instance.sloMoFactorCurve, 1.0f, 1.0f);

            enemy.ActivateMeleeMode();

            _animationController.FistsPunch();

            // attackTime sums Time.unscaledDeltaTime, so the 3-second window counts real time even
            // while timeScale is slowed.
            float attackTime = 0.0f;
            float initialHealthPoints = _enemyBase.GetHealthPoints;
            // Ends on the first of three events: health differs from its value at punch time, 3
            // real seconds pass, or the player looks away. Example: a hit at 1.2 s leaves
            // attackTime 1.2 and dot above the threshold, so the cleanup below is skipped.
            while (initialHealthPoints == _enemyBase.GetHealthPoints && attackTime < 3.0f && dot >= Constants.Gameplay.RequiredPlayerLookEnemyPositionDotProductAbs)
            {
                dot = Vector3.Dot(PersistentCameraManager.Instance.MainCamera.transform.forward, (_enemyBase.ShootingTarget.position - PersistentCameraManager.Instance.MainCamera.transform.position).normalized);
                yield return new WaitForEndOfFrame();
                attackTime += Time.unscaledDeltaTime;
            }
            if(attackTime >= 3.0f || dot < Constants.Gameplay.RequiredPlayerLookEnemyPositionDotProductAbs)
            {
                if (enemy.MeleeInteractable.IsActive)
                {
                    enemy.MeleeInteractable.Deactivate();
                }
                if (Time.timeScale < 1.0f)
                {
                    BaseBehaviourSingleton<TimeController>.Instance.StartTimeWarp(BaseBehaviourSingleton<TimeController>.Instance.sloMoFactorCurve, -1.0f, 1.0f);
                }
                largeHechAnimationController.FinishAttack();
            }

            // WaitForSeconds counts scaled time: at a timeScale of 0.5 this pause lasts 2 real
            // seconds.
            yield return new WaitForSeconds(1.0f);
        }
        instance.CompletedAsync();

        yield return null;
    }


    public ExecutionResult BossSlomoMeleeCombat(BehaviourTreeInstance instance)
    {
        if (instance.HasToStart())
        {
            instance.WaitUntil(() =>
            {
                StartCoroutine(BossSlomoMeleeCombatRoutine(instance));
            });
        }

        return new ExecutionResult(true);
    }

    /// <summary>
    /// Boss form of the heavy routine. It resets the enemy's cycle counter to 0, runs at most
    /// MeleeSequenceCycles rounds and stops early when health reaches zero. Wrong enemy or
    /// controller types end it silently without completing the instance.
    /// </summary>
    IEnumerator BossSlomoMeleeCombatRoutine(BehaviourTreeInstance instance)
    {
        if (!(_enemyBase is BossEnemy))
        {
            yield break;
        }

        if (!(_animationController is LargeHenchmenAnimationController))
        {
            yield break;
        }

        LargeHenchmenAnimationController largeHechAnimationController = _animationController as LargeHenchmenAnimationController;
        BossEnemy enemy = _enemyBase as BossEnemy;

        enemy.currentMeleeSequenceCycle = 0;
        while (enemy.currentMeleeSequenceCycle < enemy.MeleeSequenceCycles && enemy.GetHealthPoints > 0.0f)
        {
            // During super targeting or a super power no round runs and the counter does not
            // advance; the outer loop yields a frame and checks again. Example: with
            // MeleeSequenceCycles 3, three rounds that pass this check complete the instance.
            if (!BaseBehaviourSingleton<PlayerController>.Instance.IsInSuperTargeting 
                && !BaseBehaviourSingleton<PlayerController>.Instance.IsPerformingSuperPower)
            {
                float dot = Vector3.Dot(PersistentCameraManager.Instance.MainCamera.transform.forward, (_enemyBase.ShootingTarget.position - PersistentCameraManager.Instance.MainCamera.transform.position).normalized);
                while (dot < Constants.Gameplay.RequiredPlayerLookEnemyPositionDotProductAbs || BaseBehaviourSingleton<PlayerController>.Instance.IsInSuperTargeting || BaseBehaviourSingleton<PlayerController>.Instance.IsPerformingSuperPower)
                {
                    dot = Vector3.Dot(PersistentCameraManager.Instance.MainCamera.transform.forward, (_enemyBase.ShootingTarget.position - PersistentCameraManager.Instance.MainCamera.transform.position).normalized);
                    yield return null;
                }
                BaseBehaviourSingleton<TimeController>.Instance.StartTimeWarp(BaseBehaviourSingleton<TimeController>.Instance.sloMoFactorCurve, 1.0f, 1.0f);

                enemy.ActivateMeleeMode();

                _animationController.FistsPunch();

                float attackTime = 0.0f;
                float initialHealthPoints = _enemyBase.GetHealthPoints;
                while (initialHealthPoints == _enemyBase.GetHealthPoints && attackTime < 3.0f && dot >= Constants.Gameplay.RequiredPlayerLookEnemyPositionDotProductAbs)
                {
                    dot = Vector3.Dot(PersistentCameraManager.Instance.MainCamera.transform.forward, (_enemyBase.ShootingTarget.position - PersistentCameraManager.Instance.MainCamera.transform.position).normalized);
                    yield return new WaitForEndOfFrame();
                    attackTime += Time.unscaledDeltaTime;
                }
                if (attackTime >= 3.0f || dot < Constants.Gameplay.RequiredPlayerLookEnemyPositionDotProductAbs)
                {
                    if (enemy.MeleeInteractable.IsActive)
                    {
                        enemy.MeleeInteractable.Deactivate();
                    }
                    if (Time.timeScale < 1.0f)
                    {
                        BaseBehaviourSingleton<TimeController>.Instance.StartTimeWarp(BaseBehaviourSingleton<TimeController>.Instance.sloMoFactorCurve, -1.0f, 1.0f);
                    }
                    largeHechAnimationController.FinishAttack();
                }
                enemy.currentMeleeSequenceCycle++;
                yield return new WaitForSeconds(1.0f);
            }
            yield return null;
        }
        instance.CompletedAsync();

        yield return null;
    }
    #endregion // Coroutines

}
