/*
 * A player character that fights with projectiles and a slow-motion multi-target super power. A
 * normal shot stops the VR target search and restarts it after _rateOfFire seconds. It also
 * alternates hands, triggers the Shoot animation and watches the camera until the player looks
 * away. DeliverRangedDamage_Internal launches one projectile at _target. UseSuperPower slows time
 * and gives 7 seconds to mark enemies into _targetStack. DelayedSuperPowerShoot then plays
 * SuperAttack, and DeliverSuperPowerWaves_Internal fires a 400-damage projectile at each marked
 * enemy. ResetSuperPower_internal clears the stack and reverses the time warp.
 */
using UnityEngine;
using System.Collections;
using TorbeDor;
using Screens;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class CougarController : PlayerController
{
	[SerializeField]
	private GameObject _projectilePrefab;

	[SerializeField]
	private AnimationCurve _superPowerSlomoCurve;

	private Coroutine _trackPlayerTargetOrientation = null;

	private InteractableTracker _interactableTracker;
	private GameTimer _superPowerTargetingTimer;
	private float _rateOfFire = 1.0f;

	private List<EnemyInteractable> _targetStack = new List<EnemyInteractable>();

	protected override void Start()
	{
		base.Start();
		_interactableTracker = new InteractableTracker();
	}
	
	public override void Attack(BaseInteractableObject target)
	{
		// Beyond 3.25 world units the attack is a shot; for example, a target 3.0 away is punched.
		// During super targeting every attack counts as a shot, because that is how targets get
		// marked.
		if((target.transform.position - transform.position).magnitude > 3.25f || _isInSuperTargeting)
		{
			Shoot(target);
		}
		else
		{
			Punch(target);
		}
	}

	protected override void Shoot(BaseInteractableObject target)
	{
		if(_isInSuperTargeting)
		{
			// In super targeting a shot only marks the target. Each enemy is added once and taken
			// out of the tracker's available pool, and non-enemy targets are ignored.
			if(target is EnemyInteractable)
			{
				EnemyInteractable enemyTarget = target as EnemyInteractable;
				if((!_targetStack.Contains(enemyTarget)))
				{
					_targetStack.Add(enemyTarget);
					_interactableTracker.RemoveFromAvailiblePool(enemyTarget);
					ATManager.Instance.PlayTargetSelection();
				}

			}
		}
		else
		{
			_target = target;
			DelayedShoot();
		}
	}

	private void DelayedShoot()
	{
		VRTargetingManager.Instance.StopInteractibleSearch();

		// The search stays off until ActivateInteractibleSearch runs _rateOfFire seconds later (1
		// s by default), which caps the fire rate.
		Invoke("ActivateInteractibleSearch", _rateOfFire);
		_animator.SetTrigger("Shoot");

		// Hands alternate on every shot, and the animator and the shoot sound both get the new
		// hand.
		_useRightHand = !(_useRightHand);
		_animator.SetBool("UseRightHand", _useRightHand);
		ATManager.Instance.PlayShoot(_useRightHand);

		// Only one orientation tracker runs at a time; each shot restarts it.
		if(_trackPlayerTargetOrientation != null)
		{
			StopCoroutine(_trackPlayerTargetOrientation);
			_trackPlayerTargetOrientation = null;
		}

		_trackPlayerTargetOrientation = StartCoroutine(TrackPlayerTargetOrientation());
	}

	private void DelayedSuperPowerShoot()
	{
		_isInSuperTargeting = false;
		_isPerformingSuperPower = true;
		// The tracker is cleared whether or not any targets were marked.
		_interactableTracker.Clear();

		// With no marked targets the power resets at once. Otherwise the reset waits 2 s so the
		// attack can play out.
		if(_targetStack.Count > 0)
		{
			SuperMeterState = ESuperMeterState.Hidden;
			_animator.SetTrigger("SuperAttack");
			StartCoroutine(ResetSuperPowerRoutine());
			ATManager.Instance.PlayCougarPower();

			VRTargetingManager.Instance.StopInteractibleSearch();
		}
		else
		{
			ResetSuperPower_internal();
		}
	}

	private IEnumerator ResetSuperPowerRoutine()
	{
		// Real-time wait, because game time is still warped at this point.
		yield return new WaitForSecondsRealtime(2);
		ResetSuperPower_internal();
	}

	public override void UseSuperPower()
	{
		// The icon leaves its layer while the power is active; ResetSuperPower_internal puts it
		// back on _spIconLayer.
		_superPowerButtonIcon.gameObject.layer = 0;
		// The animator runs on unscaled time so the character moves at full speed during the slow
		// motion.
		_animator.updateMode = AnimatorUpdateMode.UnscaledTime;

		_isInSuperTargeting = true;
		TimeController.Instance.StartTimeWarp(_superPowerSlomoCurve, 1, 1, null, null);
		_interactableTracker.PreparePower();

		// The timer is made once and reused. A running timer is not restarted, so repeated calls
		// don't extend the 7-second targeting window.
		if(_superPowerTargetingTimer == null)
		{
			_superPowerTargetingTimer = new GameTimer(this);
		}

		if(!_superPowerTargetingTimer.IsRunning)
		{
			_superPowerTargetingTimer.StartTimer(7, true, DelayedSuperPowerShoot);
		}


	}

	public void ResetSuperPower_internal()
	{
		_superPowerButtonIcon.gameObject.layer = _spIconLayer;

		_targetStack.Clear();

		// This warp is started with -1 where UseSuperPower passes 1. When it finishes, the
		// animator returns to scaled time and _isPerformingSuperPower clears.
		TimeController.Instance.StartTimeWarp(_superPowerSlomoCurve, -1, 1, null, () => {_animator.updateMode = AnimatorUpdateMode.Normal; _isPerformingSuperPower = false;});
	}

	public void DeliverRangedDamage_Internal(int damageValue)
	{
		// No projectile is fired while stunned or without a target.
		if(isStunned || _target == null) return;

		if(_trackPlayerTargetOrientation != null)
		{
			StopCoroutine(_trackPlayerTargetOrientation);
		}

		GameObject projInstance = Instantiate(_projectilePrefab);
		
		ESlashType slashType;

		if(_useRightHand)
		{
			projInstance.transform.position = LeftHand.transform.position;
			slashType = ESlashType.Right;
		}
		else
		{
			projInstance.transform.position = HandPunch.transform.position;
			slashType = ESlashType.Left;
		}
		
		projInstance.transform.LookAt(_target.ShootingTargetPosition);

		CougarProjectile cougarProjectile = projInstance.GetComponent<CougarProjectile>();
		cougarProjectile.InitializeSlashEffect(slashType);

		cougarProjectile.Launch(projInstance.transform.position, _target);
	}

	public void DeliverSuperPowerWaves_Internal()
	{
		for(int i = 0; i < _targetStack.Count; i++)
		{
			EnemyInteractable target = _targetStack[i];

			GameObject projInstance = Instantiate(_projectilePrefab);
			projInstance.transform.position = LeftHand.transform.position;
			projInstance.transform.LookAt(target.ShootingTargetPosition);

			CougarProjectile cougarProjectile = projInstance.GetComponent<CougarProjectile>();
			cougarProjectile.InitializeSlashEffect(ESlashType.Center);
			// Super power projectiles replace the constant damage set in the projectile's Awake
			// with 400.
			cougarProjectile.damage = 400;

			cougarProjectile.Launch(projInstance.transform.position, target);
		}

		// The search, stopped in DelayedSuperPowerShoot, is turned back on once the waves are
		// launched.
		VRTargetingManager.Instance.ActivateInteractibleSearch();
		SuperMeterState = ESuperMeterState.Using;
	}

	private IEnumerator TrackPlayerTargetOrientation()
	{
		// The loop waits while the camera faces the target or its exact opposite: the absolute dot
		// of the unit direction and camera forward must stay above 0.75, about 41 degrees. Once
		// the player looks away, the animator goes to Idle.
		while(Mathf.Abs(Vector3.Dot((_target.ShootingTargetPosition - PersistentCameraManager.Instance.MainCamera.transform.position).normalized, 
			PersistentCameraManager.Instance.MainCamera.transform.forward)) > 0.75f)
		{
			yield return null;
		}

		_animator.SetTrigger("Idle");

		_trackPlayerTargetOrientation = null;
	}
}
