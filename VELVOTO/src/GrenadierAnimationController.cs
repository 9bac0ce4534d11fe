/*
 * Drives a grenadier's Animator from gameplay and navigation: TakeDamage sets a damage type and
 * then fires the hit trigger, while a coroutine started in Awake moves the Speed parameter between
 * 0 and 1 as the NavMeshAgent starts or stops moving. OnDisable stops that coroutine, and since
 * only Awake starts it, re-enabling the component does not restart it.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using System.Collections;

public class GrenadierAnimationController : MonoBehaviour
{
    public bool AnimationsEnabled { set { _animator.enabled = value; } }

    [SerializeField]
    private Animator _animator;

    private int _takeDamageID, _takeDamageTypeID;

    private int _speedID;



    private NavMeshAgent _navAgent;
    private float _currentSpeed;


    /// <summary>
    /// Polling interval used only while Speed already matches the agent's moving or stopped state.
    /// </summary>
    private float _movementSpeedUpdateDelay = Constants.Animations.Grenadier.AnimationUpdateDelay;
    /// <summary>
    /// Acts as the blend duration in seconds, since elapsed time is divided by it.
    /// </summary>
    private float _idle2runTransitionSpeed = Constants.Animations.Grenadier.FromIdleToRunTransitionSpeed;

    public void TakeDamage(int type)
    {
        // The type is set before the trigger so the transition reads the new type in the same
        // frame.
        _animator.SetInteger(_takeDamageTypeID, type);
        _animator.SetTrigger(_takeDamageID);
    }

    void Awake()
    {
        _takeDamageID = Animator.StringToHash("TakeDamage");
        _takeDamageTypeID = Animator.StringToHash("TakeDamageType");

        _speedID = Animator.StringToHash("Speed");
        
        _navAgent = GetComponent<NavMeshAgent>();

        StartCoroutine(AnimationUpdateRoutine());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Same fixed-duration Speed blend as EnemyAnimationController, without the jump handling.
    /// </summary>
    IEnumerator AnimationUpdateRoutine()
    {
        float startTime = 0;
        float dt = 0;
        while (true)
        {
            // Any nonzero velocity, however small, counts as moving.
            if (_navAgent.velocity != Vector3.zero)
            {
                if (_currentSpeed != 1.0f)
                {
                    startTime = Time.time;
                    dt = 0;
                    // Once a blend starts it always runs for the full _idle2runTransitionSpeed
                    // seconds, whatever the agent does meanwhile.
                    while (dt < 1.0f)
                    {
                        // With a duration of 2, one second in gives dt = 0.5 and Speed = 0.5.
                        dt = (Time.time - startTime) / _idle2runTransitionSpeed;
                        _currentSpeed = Mathf.Lerp(0.0f, 1.0f, dt);
                        _animator.SetFloat(_speedID, _currentSpeed);
                        yield return null;
                    }

                    // The last frame may stop short of 1, so the end value is written explicitly.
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
                    dt = 0;
                    while (dt < 1.0f)
                    {
                        dt = (Time.time - startTime) / _idle2runTransitionSpeed;
                        _currentSpeed = Mathf.Lerp(1.0f, 0.0f, dt);
                        _animator.SetFloat(_speedID, _currentSpeed);
                        yield return null;
                    }

                    _currentSpeed = 0.0f;
                    _animator.SetFloat(_speedID, _currentSpeed);
                }
                else yield return new WaitForSeconds(_movementSpeedUpdateDelay);
            }
        }
    }
}
