using System.Collections;
using UnityEngine;
using SimpleBehaviourTrees;

// Bossanova's ranged attack: he throws the barrels of the group he stands at, one per throw
public class BossanovaRangedCombatBehaviours : CombatBehaviours
{
    public Transform throwingHand;

    private BossanovaMovementBehaviours _movementBehaviours;
    private ObjectData _selectedBarrel;

    protected override void Awake()
    {
        base.Awake();
        _movementBehaviours = GetComponent<BossanovaMovementBehaviours>();
    }

    /// <summary>
    /// An emptied group is released, so the next ranged stage picks a group again.
    /// </summary>
    public ExecutionResult AreBarrelsStillAvailible(BehaviourTreeInstance instance)
    {
        ObjectSpawner group = _movementBehaviours.selectedBarrelGroup;
        if (BossanovaMovementBehaviours.FirstAvailibleBarrel(group) != null)
        {
            return new ExecutionResult(true);
        }
        group.isInUse = false;
        _movementBehaviours.selectedBarrelGroup = null;
        return new ExecutionResult(false);
    }

    public ExecutionResult SelectFirstAvailibleBarrel(BehaviourTreeInstance instance)
    {
        _selectedBarrel = BossanovaMovementBehaviours.FirstAvailibleBarrel(_movementBehaviours.selectedBarrelGroup);
        return new ExecutionResult(_selectedBarrel != null);
    }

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

    /// <summary>
    /// One throw every BossanovaThrowingFrequency seconds; the barrel leaves the hand on the throw
    /// animation's event (LaunchProjectile).
    /// </summary>
    IEnumerator ThrowingRoutine(BehaviourTreeInstance instance)
    {
        _animationController.Throw();
        yield return new WaitForSeconds(Constants.Gameplay.BossanovaThrowingFrequency);
        instance.CompletedAsync();
    }

    /// <summary>
    /// A barrel shot before it left the hand is not thrown.
    /// </summary>
    public void LaunchProjectile()
    {
        GameObject barrel = _selectedBarrel.objectInstance;
        if (barrel != null)
        {
            // Emptying the slot makes the group count the barrel as used.
            _selectedBarrel.objectInstance = null;
            barrel.transform.SetParent(null);
            barrel.transform.position = throwingHand.position;
            barrel.GetComponent<ThrowableBase>().BallisticLaunch(PersistentCameraManager.Instance.transform, Random.Range(35, 45));
        }
    }
}
