/*
 * Drives an enemy's Animator from gameplay calls and from its NavMeshAgent. Awake hashes each
 * parameter name and starts a coroutine. The coroutine ramps Speed between 0 and 1 as the agent
 * starts or stops moving. It also fires jump triggers and halves the agent speed while the agent
 * is on an off-mesh link or off the NavMesh. The public methods set a parameter and then fire the
 * matching trigger, and the punch methods alternate left and right between calls.
 */
using UnityEngine;
using System.Collections;

public class EnemyAnimationController : MonoBehaviour
{
    public bool AnimationsEnabled { set { _animator.enabled = value; } }

    [SerializeField]
    private Animator _animator;
    /// <summary>
    /// Hashed parameter IDs are filled once in Awake, and each must match a parameter name in the
    /// Animator Controller.
    /// </summary>
    private int _speedID, _meleeID, _dieID, _deathID, _punchID, _fistPunchID, _fistPunchMoveID,
        _takeDamageID, _takeDamageTypeID, _jumpStart, _jumpEnd, _throw, _throwDistance, _move;

    /// <summary>
    /// The alternation flags start true, so the first punch of each kind is the left one.
    /// _bIsJumping makes the speed halve and restore only once per jump.
    /// </summary>
    private bool _bIsLeftFistHit = true, _bIsInMeleeMode, _bIsLeftFistPunch = true, _bIsLeftFistPunchMove = true,
        _bIsJumping;
    private NavMeshAgent _navAgent;
    private float _currentSpeed;
    private float _navAgentOriginalSpeed;

    /// <summary>
    /// The delay is how long to wait between checks once Speed has reached its target. The
    /// transition value is the length of a ramp, so 1.0 means one second.
    /// </summary>
    private float _movementSpeedUpdateDelay = 0.4f;
    private float _idle2runTransitionSpeed = 1.0f;

    public void TakeDamage(int type)
    {
        _animator.SetInteger(_takeDamageTypeID, type);
        _animator.SetTrigger(_takeDamageID);
    }

    public void PlayRandomDeathAnimation()
    {
        // Random.Range on ints excludes the upper bound, so a count of 3 gives DeathID 0, 1 or 2.
        int deathType = Random.Range(0, Constants.Animations.DeathAnimationCount);
        _animator.SetInteger(_deathID, deathType);
        _animator.SetTrigger(_dieID);
    }

    public void SetMeleeMode(bool enabled)
    {
        _bIsInMeleeMode = enabled;
        _animator.SetBool(_meleeID, enabled);
    }

    public void FistsPunch()
    {
        // Standing punches alternate PunchID 0 and 1, and the move variant below uses 3 and 4 on
        // the same parameter.
        if (_bIsLeftFistPunch)
            _animator.SetInteger(_punchID, 0);
        else
            _animator.SetInteger(_punchID, 1);
        _animator.SetTrigger(_fistPunchID);

        _bIsLeftFistPunch = !_bIsLeftFistPunch;
    }

    public void FistsPunchMove()
    {
        if (_bIsLeftFistPunchMove)
            _animator.SetInteger(_punchID, 3);
        else
            _animator.SetInteger(_punchID, 4);

        _animator.SetTrigger(_fistPunchMoveID);

        _bIsLeftFistPunchMove = !_bIsLeftFistPunchMove;
    }

    public void Throw()
    {
        _animator.SetTrigger(_throw);
        // The distance from the persistent camera goes into ThrowDistance in the same call as the
        // trigger.
        float distToCamera = Vector3.Distance(PersistentCameraManager.Instance.transform.position, transform.position);
        _animator.SetFloat(_throwDistance, distToCamera);
    }

    public void Move()
    {
        _animator.SetTrigger(_move);
    }

    void Awake()
    {
        _speedID         = Animator.StringToHash("Speed");
        _meleeID         = Animator.StringToHash("Melee");
        _dieID           = Animator.StringToHash("Die");
        _deathID         = Animator.StringToHash("DeathID");
        _punchID         = Animator.StringToHash("PunchID");
        _fistPunchID     = Animator.StringToHash("FistPunch");
        _fistPunchMoveID = Animator.StringToHash("FistPunchMove");
        _takeDamageID    = Animator.StringToHash("TakeDamage");
        _takeDamageTypeID = Animator.StringToHash("TakeDamageType");
        _jumpStart = Animator.StringToHash("JumpStart");
        _jumpEnd = Animator.StringToHash("JumpEnd");
        _throw = Animator.StringToHash("Throw");
        _throwDistance = Animator.StringToHash("ThrowDistance");
        _move = Animator.StringToHash("Move");

        _navAgent = GetComponent<NavMeshAgent>();

        // Awake runs once, so once OnDisable stops this routine, re-enabling the component does
        // not restart it.
        StartCoroutine(AnimationUpdateRoutine());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator AnimationUpdateRoutine()
    {
        float startTime = 0;
        float dt = 0;
        while (true)
        {
            if (_navAgent.velocity != Vector3.zero)
            {
                // Speed ramps from 0 to 1 over _idle2runTransitionSpeed seconds, so with 1.0, half
                // a second in gives 0.5. The ramp runs to its end even if the agent stops, and the
                // jump check waits until then.
                if (_currentSpeed != 1.0f)
                {
                    startTime = Time.time;
                    dt = 0;
                    while (dt < 1.0f)
                    {
                        dt = (Time.time - startTime) / _idle2runTransitionSpeed;
                        _currentSpeed = Mathf.Lerp(0.0f, 1.0f, dt);
                        _animator.SetFloat(_speedID, _currentSpeed);
                        yield return null;
                    }

                    // Setting exactly 1.0 makes the check above false, so the next pass waits
                    // instead of ramping again.
                    _currentSpeed = 1.0f;
                    _animator.SetFloat(_speedID, _currentSpeed);
                }
                else yield return new WaitForSeconds(_movementSpeedUpdateDelay);
            }
            else
            {
                if (_currentSpeed != 0.0f)
                {
                    startTime = Time.time;
                    dt        = 0;
                    while (dt < 1.0f)
                    {
                        dt            = (Time.time - startTime) / _idle2runTransitionSpeed;
                        _currentSpeed = Mathf.Lerp(1.0f, 0.0f, dt);
                        _animator.SetFloat(_speedID, _currentSpeed);
                        yield return null;
                    }

                    _currentSpeed = 0.0f;
                    _animator.SetFloat(_speedID, _currentSpeed);
                }
                else yield return new WaitForSeconds(_movementSpeedUpdateDelay);
            }

            // For example, an agent speed of 4 drops to 2 at JumpStart and returns to 4 at
            // JumpEnd.
            if (_navAgent.isOnOffMeshLink || !_navAgent.isOnNavMesh)
            {
                if (!_bIsJumping)
                {
                    _bIsJumping = true;
                    _animator.SetTrigger(_jumpStart);
                    _navAgentOriginalSpeed = _navAgent.speed;
                    _navAgent.speed = _navAgent.speed * 0.5f;
                }
            }
            else
            {
                if (_bIsJumping)
                {
                    _bIsJumping = false;
                    _animator.SetTrigger(_jumpEnd);
                    _navAgent.speed = _navAgentOriginalSpeed;
                }
            }
        }
    }
}
