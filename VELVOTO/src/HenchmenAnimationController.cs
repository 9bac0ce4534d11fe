/*
 * Drives a henchman's Animator from its NavMeshAgent and from gameplay calls, and carries it
 * across off-mesh links with a scripted ballistic jump. A coroutine started in Awake sets Speed to
 * the agent's velocity divided by its speed, snapping near 0 or 1, and calls Jump at an off-mesh
 * link. PrepForJump saves the speed and disables the agent. TakeOffGround's coroutine moves along
 * the arc and calls Land, and ContinueMovement restores the speed and clears the jumping flag.
 * Melee animations play only after SetMeleeMode(true).
 */
using System.Collections;
using UnityEngine;

public class HenchmenAnimationController : MonoBehaviour
{
    public bool AnimationsEnabled { set { _animator.enabled = value; } }
    public bool IsInMeleeMode { get { return _bIsInMeleeMode; } }
    public bool IsJumping { get { return _bIsJumping; } }

    [SerializeField]
    protected Animator _animator;
    protected int _takeDamageID;
    private int _takeDamageTypeID, _speedID, _meleeID, _dieID, _deathID, _punchID, _fistPunchID, _fistPunchMoveID,
        _jumpStart, _jumpEnd, _throw, _throwDistance, _move, _rightPunch, _idle, _rightFightStance, _fightStance;

    private bool _bIsInMeleeMode, _bIsJumping;
    private float _jumpRotationMaxRadians;
    private NavMeshAgent _navAgent;
    private float _currentSpeed;
    private float _navAgentOriginalSpeed;
    private bool _rotateTowardJumpTarget;
    private Coroutine _jumpRoutine;
    public Vector3 jumpTargetPosition;

    private bool _bIsRightFistPunch = true, _bIsLeftFistHit = true, _bIsLeftFistPunchMove = true;

    private float _movementSpeedUpdateDelay = 0.4f;
    private float _idle2runTransitionSpeed = 1.0f;

    public float prepForLandingTime = 0.29f;

    private float _prepForLandingDistance = 0.5f;
    
    public virtual void TakeDamage(int type)
    {
        if (!_bIsInMeleeMode)
            return;

        _animator.SetInteger(_takeDamageTypeID, type);
        _animator.SetTrigger(_takeDamageID);
    }

    public virtual void PlayRandomDeathAnimation()
    {
        int deathType = Random.Range(0, Constants.Animations.DeathAnimationCount);
        _animator.SetInteger(_deathID, deathType);
        _animator.SetTrigger(_dieID);
    }

    public void SetMeleeMode(bool enabled)
    {
        _bIsInMeleeMode = enabled;

        // FightStance fires and RightFightStance clears whatever value is passed, and only the
        // stored flag follows the argument.
        _animator.SetTrigger(_fightStance);
        _animator.SetBool(_rightFightStance,false);
    }

    public virtual void FistsPunch()
    {
        if (!_bIsInMeleeMode)
            return;
        
        // Punches start on the right and alternate with each call.
        _animator.SetBool(_rightPunch, _bIsRightFistPunch);
        _animator.SetTrigger(_fistPunchID);
        _bIsRightFistPunch = !_bIsRightFistPunch;
    }

    public void FistsPunchMove()
    {
        if (!_bIsInMeleeMode)
            return;
        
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
        
    }

    public void Move()
    {
        _animator.SetTrigger(_move);
    }

    public void StopAnimator()
    {
        _animator.Stop();
    }

    protected virtual void Awake()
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
        _rightPunch = Animator.StringToHash("RightPunch");
        _idle = Animator.StringToHash("Idle");
        _rightFightStance = Animator.StringToHash("RightFightStance");
        _fightStance = Animator.StringToHash("FightStance");

        _navAgent = GetComponent<NavMeshAgent>();

        StartCoroutine(AnimationUpdateRoutine());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator AnimationUpdateRoutine()
    {
        while (true)
        {
            if (_navAgent.velocity != Vector3.zero)
            {
                // Speed follows the velocity ratio each frame, so velocity 1.5 with agent speed 3
                // gives 0.5. It snaps to 1 at 0.99 or on an off-mesh link.
                if (_currentSpeed < 0.99f)
                {
                    while (_currentSpeed < 0.99f && !_navAgent.isOnOffMeshLink)
                    {
                        // If the agent never reaches 99 % of its speed, this inner loop keeps
                        // running until it does or reaches an off-mesh link, which is checked
                        // below. A speed of zero gives a division by zero.
                        _currentSpeed = _navAgent.velocity.magnitude / _navAgent.speed;
                        _animator.SetFloat(_speedID, _currentSpeed);
                        yield return null;
                    }

                    _currentSpeed = 1.0f;
                    _animator.SetFloat(_speedID, _currentSpeed);
                }
                else yield return null;
            }
            else
            {
                // The slow-down is skipped while _bIsJumping is set.
                if (_currentSpeed > 0.01f && !_bIsJumping)
                {
                    while (_currentSpeed > 0.01f)
                    {
                        _currentSpeed = _navAgent.velocity.magnitude / _navAgent.speed;
                        _animator.SetFloat(_speedID, _currentSpeed);
                        yield return null;
                    }

                    _currentSpeed = 0.0f;
                    _animator.SetFloat(_speedID, _currentSpeed);
                }
                else yield return null;
            }

            // The _bIsJumping check stops Jump firing again while the agent is still on the link.
            if (_navAgent.isOnOffMeshLink && !_bIsJumping)
            {
                Jump(_navAgent.currentOffMeshLinkData.endPos,true);
            }
        }
    }

    public void PrepForJump()
    {
        // ContinueMovement restores this speed, so this method must run first. The agent is
        // disabled so JumpRoutine can move the transform directly.
        _navAgentOriginalSpeed = _navAgent.speed;
        _navAgent.Stop();
        _navAgent.enabled = false;
    }

    public virtual void TakeOffGround()
    {
        // Only one jump coroutine runs at a time, and JumpRoutine clears the handle on landing.
        if (_jumpRoutine == null)
        {
            _jumpRoutine = StartCoroutine(JumpRoutine());
        }
    }

    IEnumerator JumpRoutine()
    {
        Vector3 deltaPos = jumpTargetPosition - transform.localPosition;
        Vector3 deltaPosNoHeight = deltaPos;
        deltaPosNoHeight.y = 0;

        float y = deltaPos.y;
        float xz = deltaPosNoHeight.magnitude;

        const float jumpSpeed = 6;
        const float gravity = Constants.Gameplay.GravityY;

        // Flight time is straight-line distance at 6 units per second, so 6 units gives t = 1 s.
        float t = Vector3.Distance(jumpTargetPosition, transform.localPosition) / jumpSpeed;

        // The start speeds reach the target after t seconds with gravity subtracted each step,
        // because y = v·t − ½·g·t². For a target 6 units away on the same level, this gives
        // horizontal speed 6 and vertical start speed g/2.
        float vZy = y / t + 0.5f * gravity * t;
        float vZxz = xz / t;

        Vector3 _ballisticVel = deltaPosNoHeight.normalized * vZxz;
        _ballisticVel.y = vZy;

        bool landing = false;

        Vector3 targetDir = new Vector3(jumpTargetPosition.x - transform.position.x, 0,
                jumpTargetPosition.z - transform.position.z);

        // Rotate towards look dir
        while (true)
        {
            // The body turns at most _jumpRotationMaxRadians per second toward the horizontal
            // target direction.
            float step = _jumpRotationMaxRadians * Time.deltaTime;
 
            Vector3 newDir = Vector3.RotateTowards(transform.forward, targetDir, step, 0.0f);
            transform.rotation = Quaternion.LookRotation(newDir); 

            // Each pass advances by the fixed timestep and waits one physics step, so t = 1 with a
            // 0.02 s step takes about 50 passes.
            Vector3 transformed = _ballisticVel * Time.fixedDeltaTime;

            transform.localPosition += transformed;

            _ballisticVel.y -= gravity * Time.fixedDeltaTime;

            yield return new WaitForFixedUpdate();

            // JumpEnd fires once when less than prepForLandingTime of flight remains, so the
            // landing animation starts before touchdown.
            if (!landing && t < prepForLandingTime)
            {
                _animator.SetTrigger(_jumpEnd);
                landing = true;
            }
            
            
            if (t <= 0)
            {
                Land();
                _jumpRoutine = null;
                yield break;
            }
            
            t -= Time.fixedDeltaTime;
        }
    }

    public virtual void Land()
    {
        // The re-enabled agent is held still with zero velocity until ContinueMovement resumes it.
        _navAgent.enabled = true;
        _navAgent.Stop();
        _navAgent.velocity = Vector3.zero;
    }

    public void ContinueMovement()
    {
        _bIsJumping = false;
        // Clearing _bIsJumping lets the update routine fire Jump again at the next off-mesh link.
        _navAgent.autoBraking = true;
        _navAgent.speed = _navAgentOriginalSpeed;
        _navAgent.Resume();
        Move();
    }

    /// <summary>
    /// Jump only records the target and turn rate, by default 1 radian per second, and fires
    /// JumpStart. Nothing moves until TakeOffGround.
    /// </summary>
    public void Jump(Vector3 jumpEndPosition, bool rotateTowardJumpTarget = false, float maxRadiansDelta = 1)
    {
        _rotateTowardJumpTarget = rotateTowardJumpTarget;
        _jumpRotationMaxRadians = maxRadiansDelta;
        _bIsJumping = true;
        jumpTargetPosition = jumpEndPosition;
        _animator.SetTrigger(_jumpStart);
    }

    public void DieWithAnimation()
    {
        _animator.SetTrigger("Die");

        // DyingType gets 0 to 3, because the upper bound is excluded.
        int deathType = Random.Range(0, 4);
        _animator.SetInteger("DyingType",deathType);

    }
}
