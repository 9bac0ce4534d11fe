/*
 * Adds shield throw and catch triggers to the large henchman controller. Awake runs the base setup
 * first and then hashes the four shield parameter names. ThrowShiled picks throw type 0, 1 or 2,
 * sets it before the trigger and returns it to the caller.
 */
using System;
using UnityEngine;

public class HeroGuyBossAnimationController : LargeHenchmenAnimationController
{
    private int _shieldThrowType, _shieldThrow, _shieldCatch, _prepareForShieldCatch;

    public int ThrowShiled()
    {
        int shieldThrowType = UnityEngine.Random.Range(0, 3);
        _animator.SetInteger(_shieldThrowType, shieldThrowType);
        _animator.SetTrigger(_shieldThrow);

        return shieldThrowType;
    }

    public void PrepareForShieldCatch()
    {
        _animator.SetTrigger(_prepareForShieldCatch);
    }

    public void CatchShield()
    {
        _animator.SetTrigger(_shieldCatch);
    }

    protected override void Awake()
    {
        base.Awake();
        
        _shieldThrow = Animator.StringToHash("ThrowShield");
        _shieldThrowType = Animator.StringToHash("ThrowType");
        _shieldCatch = Animator.StringToHash("CatchShield");
        _prepareForShieldCatch = Animator.StringToHash("PrepareForShieldCatch");
    }

}
