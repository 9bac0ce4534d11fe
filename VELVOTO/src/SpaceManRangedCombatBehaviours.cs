/*
 * Runs the space man boss's laser attacks as coroutines started from behaviour-tree actions, and
 * fires projectiles from whichever hand the animation controller marks as in use. Awake reads the
 * cycle count and the attack duration for the boss's current phase. Each attack cycle lasts until
 * that duration elapses or the boss loses health, whichever comes first. When a routine finishes,
 * it completes the tree's pending action and then calls an optional callback.
 */
using SimpleBehaviourTrees;
using UnityEngine;
using System.Collections;

public class SpaceManRangedCombatBehaviours : CombatBehaviours
{
    private float attackFrequency;
    public GameObject projectilePrefab;
    public Transform rightHandTransform;
    public Transform leftHandTransform;

    private int _numberOfRangedAttackCycles;
    private SpaceManBossAnimationController _spaceManAnimationController;
    private SpaceManEnemy _spaceManEnemy;
    private UnityEngine.NavMeshAgent _navMeshAgent;

    protected override void Awake()
    {
        base.Awake();
        // These casts use fields read after base.Awake; the enemy must be a SpaceManEnemy, or the
        // bossPhase reads below throw.
        _spaceManAnimationController = _animationController as SpaceManBossAnimationController;
        _navMeshAgent = _enemyBase.controlledBody.GetComponent<UnityEngine.NavMeshAgent>();
        _spaceManEnemy = _enemyBase as SpaceManEnemy;

        // Both constants are per-phase arrays indexed by the enum value of the boss phase.
        _numberOfRangedAttackCycles = Constants.Gameplay.SpaceManAttackCyclesCount[(int)_spaceManEnemy.bossPhase];
        attackFrequency = Constants.Gameplay.SpaceManAttackFrequency[(int)_spaceManEnemy.bossPhase];
    }

    public ExecutionResult RangeAttackSequence(BehaviourTreeInstance instance)
    {
        if (instance.HasToStart())
        {
            // The regular routine is started only on the first tick; the action reports success on
            // every tick while the routine signals completion itself.
            instance.WaitUntil(() => StartCoroutine(RegularRangedAttackRoutine(instance)));
        }
        return new ExecutionResult(true);
    }

    private IEnumerator RangedHoverAttackRoutine(BehaviourTreeInstance behaviourTreeInstanceState, System.Action callback = null)
    {
        var cyclesToExecute = _numberOfRangedAttackCycles;
        _spaceManEnemy.SetAllThrustersActive(true);
        _spaceManAnimationController.Hover();
        // The agent is disabled so that the body can be translated vertically off the nav mesh.
        _navMeshAgent.enabled = false;
        var hoverAltitude = 1f;
        var ascendSpeed = 1f;

        // Rises at ascendSpeed units per second until y reaches 1, which takes about one second
        // from ground level.
        while (_spaceManEnemy.controlledBody.transform.position.y < hoverAltitude)
        {
            _spaceManEnemy.controlledBody.transform.Translate(0, Time.deltaTime * ascendSpeed, 0);
            yield return null;
        }

        _spaceManEnemy.SetHandThrustersActive(false);

        for (int i = 0; i < cyclesToExecute; i++)
        {
            _spaceManAnimationController.HoverLaserAttack();
            var attackTime = 0f;
            var initialHealthPoints = _enemyBase.GetHealthPoints;

            // The cycle ends when health changes, meaning the boss was hit, or after
            // attackFrequency seconds.
            while (initialHealthPoints == _enemyBase.GetHealthPoints && attackTime < attackFrequency)
            {
                yield return null;
                attackTime += Time.deltaTime;
            }

            _spaceManEnemy.DeactivateLasers();
        }

        _spaceManEnemy.SetAllThrustersActive(true);
        _spaceManAnimationController.Hover();

        // Descends at twice the ascent speed; the last step can leave y slightly below 0.
        while (_spaceManEnemy.controlledBody.transform.position.y > 0f)
        {
            _spaceManEnemy.controlledBody.transform.Translate(0, -Time.deltaTime * ascendSpeed * 2f, 0);
            yield return null;
        }

        _spaceManEnemy.SetAllThrustersActive(false);
        // The agent is restored only after landing, so it resumes from ground level.
        _navMeshAgent.enabled = true;

        behaviourTreeInstanceState.CompletedAsync();
        if (callback != null) callback();
    }

    private IEnumerator RegularRangedAttackRoutine(BehaviourTreeInstance behaviourTreeInstanceState, System.Action callback = null)
    {
        for (int i = 0; i < _numberOfRangedAttackCycles; i++)
        {
            _spaceManAnimationController.RegularLaserAttackStart();
            var attackTime = 0f;
            var initialHealthPoints = _enemyBase.GetHealthPoints;

            while (initialHealthPoints == _enemyBase.GetHealthPoints && attackTime < attackFrequency)
            {
                yield return null;
                attackTime += Time.deltaTime;
            }

            // For example, with an attackFrequency of 3, a hit at 1.2 s takes the interrupted
            // branch and a full 3 s takes the end branch; both branches then pause 2 s before the
            // next cycle.
            if (attackTime >= attackFrequency)
            {
                _spaceManAnimationController.RegularLaserAttackEnd();
                yield return new WaitForSeconds(2f);
            }
            else
            {
                _spaceManAnimationController.RegularLaserInterupted();
                yield return new WaitForSeconds(2f);
            }
        }

        behaviourTreeInstanceState.CompletedAsync();
        if (callback != null) callback();
    }

    public void LaunchProjectile()
    {
        // Turns off the charge effect on the hand in use; the projectile then spawns at that same
        // hand.
        _spaceManEnemy.SetChargeEffectActive(_spaceManAnimationController.RightHandInUse, false);
        var laserGO = Instantiate(projectilePrefab);

        if (_spaceManAnimationController.RightHandInUse)
        {
            laserGO.transform.position = rightHandTransform.position;
        }
        else
        {
            laserGO.transform.position = leftHandTransform.position;
        }

        // Aims the projectile at the player first, then launches it on a curve toward the camera
        // transform.
        laserGO.transform.LookAt(PlayerController.Instance.transform);
        laserGO.GetComponent<SpaceManBossLaserBeam>().CurvedLaunch(PersistentCameraManager.Instance.transform, 1f);

        ATManager.Instance.PlayCustomSoundWorldspace("SecretLvl_IM_Boss_fire", this.transform.position);
    }
}
