using System.Collections;
using UnityEngine;
using SimpleBehaviourTrees;

// This class describe the behaviours every combat enemy shares
public class CombatBehaviours : BehavioursBase
{
    /// <summary>
    /// Cosine of the widest angle between the enemy's facing and the player that still counts as
    /// aimed, about 18 degrees.
    /// </summary>
    const float InAimDot = 0.95f;

    #region Behaviours
    /// <summary>
    /// Turns the body toward the player; the node completes once it faces the player.
    /// </summary>
    public ExecutionResult Aim(BehaviourTreeInstance instance)
    {
        if (instance.HasToStart())
        {
            instance.WaitUntil(() =>
            {
                StartCoroutine(AimingRoutine(instance));
            });
        }

        return new ExecutionResult(true);
    }

    public ExecutionResult IsPlayerInAim(BehaviourTreeInstance instance)
    {
        return new ExecutionResult(Vector3.Dot(_enemyBase.controlledBody.transform.forward, DirectionToPlayer()) >= InAimDot);
    }

    public ExecutionResult IsAlive(BehaviourTreeInstance instance)
    {
        return new ExecutionResult(!_enemyBase.IsDead);
    }
    #endregion // Behaviours

    #region Coroutines
    /// <summary>
    /// Turns at the nav agent's angular speed, on the horizontal plane only.
    /// </summary>
    IEnumerator AimingRoutine(BehaviourTreeInstance instance)
    {
        Transform body = _enemyBase.controlledBody.transform;
        Vector3 direction = DirectionToPlayer();
        while (direction != Vector3.zero && Vector3.Dot(body.forward, direction) < 0.999f)
        {
            body.rotation = Quaternion.RotateTowards(body.rotation, Quaternion.LookRotation(direction), Constants.Gameplay.NavAgentAngularSpeed * Time.deltaTime);
            yield return null;
            direction = DirectionToPlayer();
        }
        instance.CompletedAsync();
    }
    #endregion // Coroutines

    Vector3 DirectionToPlayer()
    {
        Vector3 direction = BaseBehaviourSingleton<PlayerController>.Instance.transform.position - _enemyBase.controlledBody.transform.position;
        direction.y = 0f;
        return direction.normalized;
    }
}
