using System.Collections;
using UnityEngine;
using SimpleBehaviourTrees;

// This class describe the movement behaviours a boss performs besides the regular ones
public class BossMovementBehaviours : MovementBehaviours
{
    /// <summary>
    /// Seconds the taunt node waits for the taunt animation; each boss sets its own.
    /// </summary>
    [HideInInspector]
    public float tauntWaitDuration;

    protected Transform[] _jumpBackPositions;
    protected Transform retreatPosition;

    #region Behaviours
    /// <summary>
    /// Jumps to the jump-back spot farthest from the player.
    /// </summary>
    public ExecutionResult JumpBack(BehaviourTreeInstance instance)
    {
        if (instance.HasToStart())
        {
            Transform target = SelectJumpBackPosition(BaseBehaviourSingleton<PlayerController>.Instance.transform.position, true);
            instance.WaitUntil(() => StartCoroutine(JumpingRoutine(instance, target)));
        }
        return new ExecutionResult(true);
    }

    /// <summary>
    /// Jumps to the jump-back spot nearest to the boss, before taunting and fleeing.
    /// </summary>
    public ExecutionResult JumpToClosestRetreatPosition(BehaviourTreeInstance instance)
    {
        if (instance.HasToStart())
        {
            Transform target = SelectJumpBackPosition(_enemyBase.controlledBody.transform.position, false);
            instance.WaitUntil(() => StartCoroutine(JumpingRoutine(instance, target)));
        }
        return new ExecutionResult(true);
    }

    public ExecutionResult PerformTaunt(BehaviourTreeInstance instance)
    {
        if (instance.HasToStart())
        {
            instance.WaitUntil(() => StartCoroutine(TauntRoutine(instance)));
        }
        return new ExecutionResult(true);
    }

    /// <summary>
    /// Runs to the retreat position; arriving there destroys the boss instance, which also ends
    /// the tree.
    /// </summary>
    public ExecutionResult RunToFleePositionAndDestroy(BehaviourTreeInstance instance)
    {
        if (instance.HasToStart())
        {
            BossEnemy boss = _enemyBase as BossEnemy;
            if (waypointSet != null)
            {
                instance.WaitUntil(() => StartCoroutine(OnPathRunningRoutine(instance, retreatPosition.position, false, boss.DestroyBossInstance)));
            }
            else
            {
                instance.WaitUntil(() => StartCoroutine(RunningRoutine(instance, retreatPosition.position, boss.DestroyBossInstance)));
            }
        }
        return new ExecutionResult(true);
    }
    #endregion // Behaviours

    #region Coroutines
    /// <summary>
    /// The jump's animation events take off, land and resume movement; the node completes once
    /// the jump is over. Without a spot it completes at once.
    /// </summary>
    IEnumerator JumpingRoutine(BehaviourTreeInstance instance, Transform target)
    {
        if (target != null)
        {
            _animationController.Jump(target.position, true);
            while (_animationController.IsJumping)
            {
                yield return null;
            }
        }
        instance.CompletedAsync();
    }

    IEnumerator TauntRoutine(BehaviourTreeInstance instance)
    {
        (_animationController as LargeHenchmenAnimationController).PerformTaunt();
        yield return new WaitForSeconds(tauntWaitDuration);
        instance.CompletedAsync();
    }
    #endregion // Coroutines

    Transform SelectJumpBackPosition(Vector3 from, bool farthest)
    {
        Transform selected = null;
        float selectedDistance = 0f;
        for (int i = 0; _jumpBackPositions != null && i < _jumpBackPositions.Length; i++)
        {
            float distance = Vector3.Distance(from, _jumpBackPositions[i].position);
            if (selected == null || (farthest ? distance > selectedDistance : distance < selectedDistance))
            {
                selected = _jumpBackPositions[i];
                selectedDistance = distance;
            }
        }
        return selected;
    }
}
