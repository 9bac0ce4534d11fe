/*
 * Drives the space man boss's animator and links laser and flight animations to effects on the
 * SpaceManEnemy found among its children in Awake. Every laser start, hover or regular, flips
 * _bIsRightLaser, so consecutive attacks alternate hands, and RightHandInUse exposes the current
 * side. The regular laser uses start, release and interrupt triggers, and each call resets the
 * opposing trigger so a stale one cannot fire the wrong transition. Take-off and landing switch
 * all thrusters on or off after the base animation calls.
 */
using TorbeDor;
using UnityEngine;

public class SpaceManBossAnimationController : LargeHenchmenAnimationController
{
	private int _hoverLaserAttack;
	private int _rightLaser;
	private int _hover;

	private int _regularLaserAttackStart;
	private int _regularLaserAttackEnd;
	private int _regularLaserAttackInteruption;

	private bool _bIsRightLaser;

	private SpaceManEnemy _spaceManEnemy;

	public bool RightHandInUse
	{
		get
		{
			return _bIsRightLaser;
		}
	}

	public void HoverLaserAttack()
	{
		_bIsRightLaser = !_bIsRightLaser;
		
		_animator.SetBool(_rightLaser, _bIsRightLaser);
		_animator.SetTrigger(_hoverLaserAttack);
	}

	public void RegularLaserAttackStart()
	{
		_animator.ResetTrigger(_regularLaserAttackEnd);
		_bIsRightLaser = !_bIsRightLaser;
		
		_animator.SetBool(_rightLaser, _bIsRightLaser);
		_animator.SetTrigger(_regularLaserAttackStart);
		_spaceManEnemy.SetChargeEffectActive(_bIsRightLaser, true);

		ATManager.Instance.PlayCustomSoundWorldspace("SecretLvl_IM_Boss_charge", transform.position);
	}

	public void RegularLaserAttackEnd()
	{
		_animator.ResetTrigger(_regularLaserAttackStart);
		
		_animator.SetTrigger(_regularLaserAttackEnd);
	}

	public void RegularLaserInterupted()
	{
		_animator.SetTrigger(_takeDamageID);
		_animator.ResetTrigger(_regularLaserAttackEnd);
		
		_animator.SetTrigger(_regularLaserAttackInteruption);
		
		// Uses the same hand flag that the start set, so the charge effect switched off is the one
		// that start switched on.
		_spaceManEnemy.SetChargeEffectActive(_bIsRightLaser, false);
		
	}

	public void Hover()
	{
		_animator.SetTrigger(_hover);
	}

	public override void TakeOffGround()
	{
		base.TakeOffGround();

		_spaceManEnemy.SetAllThrustersActive(true);
	}

	public override void Land()
	{
		base.Land();

		_spaceManEnemy.SetAllThrustersActive(false);
	}

	protected override void Awake()
	{
		base.Awake();

		_hoverLaserAttack = Animator.StringToHash("LaserAttack");
		_rightLaser       = Animator.StringToHash("RightLaser");

		_hover            = Animator.StringToHash("Hover");

		_regularLaserAttackStart        = Animator.StringToHash("RegularLaser");
		_regularLaserAttackEnd          = Animator.StringToHash("ReleaseLaser");
		_regularLaserAttackInteruption  = Animator.StringToHash("RegularLaserInterupted");
		prepForLandingTime              = 0.1f;

		_spaceManEnemy = GetComponentInChildren<SpaceManEnemy>();
	}
}
