/*
 * Drives a shield-throwing hero: nearby targets are punched, farther ones get a single shield
 * throw, and the super power slows time so the player can pick several enemies for one throw to
 * hit in pick order. A throw sets the Throw trigger and starts ShieldTrakingRoutine, which polls
 * the ShieldController status to play the catch and put the shield back, while
 * ThrowShield_Internal does the release from _target or from _targetStack. Super targeting ends
 * through DelayedSuperPowerShoot, either when the HGSuperPowerShootDelay timer (7 s) fires or when
 * no targets are left. ResetSuperPower_internal then runs after the catch, or at once if nothing
 * was picked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TorbeDor;
using UnityEngine;
using Constants;

public class CaptainController : PlayerController {
	#region Inspector
	[SerializeField]
	private GameObject ShieldParentLeft;

	[SerializeField]
	private GameObject ShieldParentRight;

	[SerializeField]
	private GameObject ShieldObject;

	[SerializeField]
	private AnimationCurve _superPowerSlomoCurve;
	#endregion

	#region Private&Protected area
	private InteractableTracker _interactableTracker;
	/// <summary>
	/// Enemies picked during super targeting, in pick order and each at most once; the list goes in
	/// this order to ReleaseProjectile and is emptied by ResetSuperPower_internal.
	/// </summary>
	private List<EnemyInteractable> _targetStack = new List<EnemyInteractable>();
	/// <summary>
	/// Created on first use and then reused; when it runs out it calls DelayedSuperPowerShoot.
	/// </summary>
	private GameTimer _superPowerTargetingTimer;

	/// <summary>
	/// Captured in Start relative to the shield's parent at that moment and re-applied under
	/// ShieldParentLeft by PlaceShieldInDefaultPosition.
	/// </summary>
	private Quaternion _shieldDefaultLocalRotation;
	private Vector3 _shieldDefaultLocalPosition;

	private ShieldController _shieldController;
	#endregion

	protected override void Awake()
	{
		base.Awake();
		_interactableTracker = new InteractableTracker();
	}

	protected override void Start()
	{
		base.Start();
		// Requires the registered WeaponController to be a ShieldController; otherwise the cast
		// gives null and the next line throws.
		_shieldController = BaseBehaviourSingleton<WeaponController>.Instance as ShieldController;
		_shieldDefaultLocalPosition = _shieldController.transform.localPosition;
		_shieldDefaultLocalRotation = _shieldController.transform.localRotation;
	}

	public override void UseSuperPower()
	{
		_isInSuperTargeting = true;
		// The icon goes to layer 0 while targeting; DelayedSuperPowerShoot restores the layer
		// saved in PlayerController.Awake.
		_superPowerButtonIcon.gameObject.layer = 0;
		// Lets the animator ignore Time.timeScale during the time warp; ResetSuperPower_internal
		// sets it back to Normal.
		_animator.updateMode = AnimatorUpdateMode.UnscaledTime;
		BaseBehaviourSingleton<TimeController>.Instance.StartTimeWarp(_superPowerSlomoCurve);
		// Every disk of the super throw uses the higher damage until CatchShield (or a window with
		// no target picked) sets it back to 100.
		_shieldController.shieldProjectile.damage = Gameplay.SuperPowerDiskDamage;
		_interactableTracker.PreparePower();

		if (_superPowerTargetingTimer == null)
		{
			_superPowerTargetingTimer = new GameTimer(this);
		}
		// A second call while the window is open leaves the running timer alone, so the window
		// keeps its first end time.
		if (_superPowerTargetingTimer.IsRunning == false)
		{
			_superPowerTargetingTimer.StartTimer(Gameplay.HGSuperPowerShootDelay, true, DelayedSuperPowerShoot);
		}
	}

	public override void Attack(BaseInteractableObject target)
	{
		// 3.25 is the same bound IsEnemyInMeleeZoneRange uses. Example: an enemy 3.0 away is
		// normally punched, but during super targeting it is sent to Shoot and picked as a target.
		if ((target.transform.position - transform.position).magnitude > 3.25f || _isInSuperTargeting)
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
		_shieldController.SetShieldCollision(true);
		if (_isInSuperTargeting)
		{
			if (target is EnemyInteractable)
			{
				EnemyInteractable enemy = target as EnemyInteractable;
				if (_targetStack.Contains(enemy) == false)
				{
					_targetStack.Add(enemy);
					_interactableTracker.RemoveFromAvailiblePool(enemy);
					// The tracker is given the newest target's ShootingTargetPosition.
					_interactableTracker.UpdateRaycast(_targetStack[_targetStack.Count - 1].ShootingTargetPosition);
					Singleton<ATManager>.Instance.PlayTargetSelection();

					// Once no enemies are left, the window ends early: the timer is stopped so it
					// cannot call DelayedSuperPowerShoot a second time, and the throw starts now.
					if (_interactableTracker.areTargetsAvailible == false)
					{
						if (_superPowerTargetingTimer.IsRunning)
						{
							_superPowerTargetingTimer.StopTimer();
						}

						DelayedSuperPowerShoot();
					}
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
		// Stun animation stays blocked until PlaceShieldInDefaultPosition runs after the catch.
		CanBeStunned = false;
		_animator.SetTrigger("Throw");
		Singleton<ATManager>.Instance.PlayShoot(_useRightHand);
		Singleton<VRTargetingManager>.Instance.StopInteractibleSearch();
		StartCoroutine(ShieldTrakingRoutine());
	}

	private void DelayedSuperPowerShoot()
	{
		_superPowerButtonIcon.gameObject.layer = _spIconLayer;

		_isInSuperTargeting = false;
		_isPerformingSuperPower = true;
		_interactableTracker.Clear();

		// With no targets picked, nothing is thrown, the disk damage is put back and slow motion is
		// undone right away.
		if (_targetStack.Count <= 0)
		{
			_shieldController.shieldProjectile.damage = Gameplay.DiskDamage;
			ResetSuperPower_internal();
		}
		else
		{
			// Hidden consumes the super meter and hides the button; ThrowShield_Internal later
			// switches the state to Using.
			SuperMeterState = ESuperMeterState.Hidden;
			CanBeStunned = false;
			_animator.SetTrigger("Throw");
			Singleton<ATManager>.Instance.PlayShoot(_useRightHand);
			Singleton<VRTargetingManager>.Instance.StopInteractibleSearch();
			StartCoroutine(ShieldTrakingRoutine());
		}
	}

	/// <summary>
	/// Clears the picked targets and starts the reverse warp. The flag, animator mode and large
	/// henchmen colliders are reset only in the warp's completion callback, so
	/// IsPerformingSuperPower stays true until that callback runs.
	/// </summary>
	private void ResetSuperPower_internal()
	{
		CanBeStunned = true;

		_targetStack.Clear();
		BaseBehaviourSingleton<TimeController>.Instance.StartTimeWarp(_superPowerSlomoCurve, -1.0f, 1.0f, null,
			() =>
			{
				_animator.updateMode = AnimatorUpdateMode.Normal;
				_isPerformingSuperPower = false;
				_interactableTracker.ClearLargeHenchmenDisableColliders();
			});
	}

	public void CatchShield()
	{
		_animator.SetFloat("CatchSpeed", 1.0f);
		_shieldController.shieldProjectile.damage = Gameplay.DiskDamage;

		GameObject shield = BaseBehaviourSingleton<WeaponController>.Instance.gameObject;
		// Keeps the world pose while attaching to the hand, so the shield does not jump when
		// caught.
		shield.transform.SetParent(LeftHand.transform, true);
		_shieldController.SetShieldCollision(false);
	}

	public void PlaceShieldInDefaultPosition()
	{
		CanBeStunned = true;

		GameObject shield = BaseBehaviourSingleton<WeaponController>.Instance.gameObject;
		// Parents without keeping the world pose, then snaps to the pose saved in Start.
		shield.transform.SetParent(ShieldParentLeft.transform, false);
		shield.transform.localPosition = _shieldDefaultLocalPosition;
		shield.transform.localRotation = _shieldDefaultLocalRotation;

		// Search resumes only when no stun is running; otherwise the stun timer's run-out handler
		// resumes it.
		if(_stunTimer == null || _stunTimer.IsRunning == false)
		{
			Singleton<VRTargetingManager>.Instance.ActivateInteractibleSearch();
		}
		_shieldController.SetShieldCollision(false);
	}

	/// <summary>
	/// WaitForSeconds counts scaled time, so slow motion lengthens this delay.
	/// </summary>
	private IEnumerator WaitAndCatch(float waitTime)
	{
		Debug.Log(waitTime);
		yield return new WaitForSeconds(waitTime);
		_animator.SetTrigger("Catch");

		if (_stunTimer == null || _stunTimer.IsRunning == false)
		{
			Singleton<VRTargetingManager>.Instance.ActivateInteractibleSearch();
		}
	}

	private IEnumerator ShieldTrakingRoutine()
	{
		// Clears catch triggers left over from an earlier throw so they cannot fire before this
		// shield returns.
		_animator.ResetTrigger("PrepareForCatch");
		_animator.ResetTrigger("Catch");
		// Polls once per frame; if the shield never reaches ReturningBack and then Ready, the
		// routine never ends.
		while (_shieldController.ShieldStatus != EHeroGuyShiledStatus.ReturningBack)
		{
			yield return null;
		}

		_animator.SetTrigger("PrepareForCatch");
		while (_shieldController.ShieldStatus != EHeroGuyShiledStatus.Ready)
		{
			yield return null;
		}

		PlaceShieldInDefaultPosition();
		_animator.SetTrigger("Catch");
		Singleton<ATManager>.Instance.PlayShieldCatch();

		// Super power cleanup waits for the catch, so _targetStack is still filled when
		// ThrowShield_Internal reads it.
		if (_isPerformingSuperPower)
		{
			ResetSuperPower_internal();
		}
	}

	public void MoveShieldFromLeftHandToRight()
	{
		// Moves ShieldObject, not the WeaponController instance; its local pose is kept, so it
		// sits at the same offset under the new parent.
		ShieldObject.transform.SetParent(ShieldParentRight.transform, false);
	}

	public void PrepareShieldForBlock_Internal()
	{
		ShieldObject.transform.SetParent(ShieldParentLeft.transform, false);
	}

	public void PrepareShieldForThrow_Internal()
	{
	}

	public void BlockStarted_Internal()
	{
		Singleton<VRTargetingManager>.Instance.StopInteractibleSearch();
	}

	public void BlockEnded_Internal()
	{
		if (_stunTimer == null || _stunTimer.IsRunning == false)
		{
			Singleton<VRTargetingManager>.Instance.ActivateInteractibleSearch();
		}
	}

	public void ThrowShield_Internal()
	{
		ShieldController shieldController = BaseBehaviourSingleton<WeaponController>.Instance as ShieldController;

		if (_isPerformingSuperPower)
		{
			// Passes a copy of the picked enemies with their count. Using then hides the button
			// without consuming the meter a second time.
			shieldController.ReleaseProjectile(_targetStack.ToArray(), _targetStack.Count);
			SuperMeterState = ESuperMeterState.Using;
		}
		else
		{
			shieldController.ReleaseProjectile(_target);
		}
	}
}
