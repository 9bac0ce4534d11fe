/*
 * Throw action for ranged enemies: Throw starts ThrowingRoutine once, which plays the throw
 * animation, waits throwFrequency seconds of scaled time, then completes the instance.
 * LaunchProjectile spawns the projectile separately.
 */
using System.Collections;
using UnityEngine;
using SimpleBehaviourTrees;
using TorbeDor;

// This class describe the behaviours ranged-combat enemies can perform
public class RangedCombatBehaviours : CombatBehaviours
{
    #region fields

    public Transform throwingHand;
    public GameObject throwablePrefab;
    /// <summary>
    /// Seconds of scaled time that ThrowingRoutine waits after starting the animation before it
    /// completes.
    /// </summary>
    public float throwFrequency = 8f;
    #endregion // Fields

    #region API
    public ExecutionResult Throw(BehaviourTreeInstance instance)
    {
        if (instance.HasToStart())
        {
            instance.WaitUntil(() =>
            {
                StartCoroutine(ThrowingRoutine(instance));
            });
        }

        return new ExecutionResult(true);
    }
    #endregion // Api

    #region Coroutines
    IEnumerator ThrowingRoutine(BehaviourTreeInstance behaviourTreeInstanceState, System.Action callback = null)
    {
        _animationController.Throw();

        // In place of the projectile animations, we just wait a bit before completing the throw behaviour
        yield return new WaitForSeconds(throwFrequency);
        behaviourTreeInstanceState.CompletedAsync();

        if (callback != null)
        {
            callback();
        }
    }

    public void LaunchProjectile()
    {
        GameObject projectile = GameObject.Instantiate(throwablePrefab);
        projectile.transform.position = throwingHand.transform.position;
        projectile.transform.rotation = throwingHand.transform.rotation;
        ThrowableBase throwable = projectile.GetComponent<ThrowableBase>();
        // With two int arguments Random.Range leaves out the maximum, so the value passed is 35 to
        // 44.
        throwable.BallisticLaunch(PersistentCameraManager.Instance.transform, Random.Range(35, 45));
    }
    #endregion // Coroutines
}
