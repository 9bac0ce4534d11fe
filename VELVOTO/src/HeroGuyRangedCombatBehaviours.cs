using System.Collections;
using UnityEngine;
using SimpleBehaviourTrees;

// HeroGuy's ranged attack: he throws his shield at the player and catches it when it comes back
public class HeroGuyRangedCombatBehaviours : CombatBehaviours
{
    [SerializeField]
    private HeroGuyBossShield _shield;
    /// <summary>
    /// Where the shield sits while in hand.
    /// </summary>
    [SerializeField]
    private Transform _shieldDefaultTransform;

    private HeroGuyBossAnimationController _heroGuyAnimationController;
    private BossEnemy _boss;
    private float _throwAngle;

    public HeroGuyBossShield Shield { get { return _shield; } }

    protected override void Awake()
    {
        base.Awake();
        _heroGuyAnimationController = _animationController as HeroGuyBossAnimationController;
        _boss = _enemyBase as BossEnemy;
    }

    public void ParentShieldToDefaultTransform()
    {
        _shield.SetShieldParent(_shieldDefaultTransform);
    }

    /// <summary>
    /// The throw animation's event: the shield leaves the hand.
    /// </summary>
    public void LaunchProjectile()
    {
        _shield.transform.SetParent(null, true);
        _shield.CurvedLaunchWithFixedDuration(PersistentCameraManager.Instance.transform,
            Constants.Gameplay.HeroGuyShieldFlightDuration[(int)_boss.bossPhase], _throwAngle);
    }

    #region Behaviours
    public ExecutionResult RangeAttackSequence(BehaviourTreeInstance instance)
    {
        if (instance.HasToStart())
        {
            instance.WaitUntil(() => StartCoroutine(ShieldAttackRoutine(instance)));
        }
        return new ExecutionResult(true);
    }

    /// <summary>
    /// Completes once the shield is back in hand, for when the boss was beaten while it flew.
    /// </summary>
    public ExecutionResult WaitForTheShield(BehaviourTreeInstance instance)
    {
        if (instance.HasToStart())
        {
            instance.WaitUntil(() => StartCoroutine(WaitForTheShieldRoutine(instance)));
        }
        return new ExecutionResult(true);
    }
    #endregion // Behaviours

    #region Coroutines
    /// <summary>
    /// One throw per attack cycle of the boss phase. The flight takes the phase's duration and
    /// curves by the phase's angle that matches the throw animation played.
    /// </summary>
    IEnumerator ShieldAttackRoutine(BehaviourTreeInstance instance)
    {
        int phase = (int)_boss.bossPhase;
        float[] angles = Constants.Gameplay.HeroGuyShieldFlightAngles[phase];
        for (int i = 0; i < Constants.Gameplay.HeroGuyAttackCyclesCount[phase]; i++)
        {
            int throwType = _heroGuyAnimationController.ThrowShiled();
            _throwAngle = angles[throwType % angles.Length];
            while (_shield.ShieldStatus != EHeroGuyShiledStatus.ReturningBack)
            {
                yield return null;
            }
            _heroGuyAnimationController.PrepareForShieldCatch();
            yield return StartCoroutine(CatchingRoutine());
        }
        instance.CompletedAsync();
    }

    IEnumerator WaitForTheShieldRoutine(BehaviourTreeInstance instance)
    {
        if (_shield.ShieldStatus != EHeroGuyShiledStatus.Ready)
        {
            yield return StartCoroutine(CatchingRoutine());
        }
        instance.CompletedAsync();
    }

    IEnumerator CatchingRoutine()
    {
        while (_shield.ShieldStatus != EHeroGuyShiledStatus.Ready)
        {
            yield return null;
        }
        _heroGuyAnimationController.CatchShield();
        ParentShieldToDefaultTransform();
    }
    #endregion // Coroutines
}
