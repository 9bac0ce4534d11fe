/*
 * Abstract singleton base for the player hero; subclasses supply Shoot and UseSuperPower. It hands
 * out fighting-position slots to approaching enemies, tracks which slots their enemies have
 * reached, and ends the game on overrun according to difficulty. Attack chooses Punch or Shoot by
 * distance, and DeliverDamage re-checks the target with a control ray before hurting it. A static
 * stun timer gates targeting search: ActivateInteractibleSearch and similar calls first check that
 * no stun is running. The class also sets the super meter UI state, moves the player smoothly or
 * behind a fade, and keeps the super power icon off for a while after slow motion.
 */
using System.Collections;
using TorbeDor;
using UnityEngine;
using Constants;
using UnityEngine.UI;

// Base player controller class
public abstract class PlayerController : BaseBehaviourSingleton<PlayerController> {
	#region Inspector
	// When an enemy comes, it is sent to one of these locations.
	[SerializeField]
	private GameObject _fightingPositionsParent;

	/// <summary>
	/// Slot transforms; OccupiedFightingPositions and IsEnemyReachedFightingPosition are parallel
	/// arrays of the same length, built in Awake.
	/// </summary>
	[SerializeField]
	private GameObject[] _fightingPositions;

	/// <summary>
	/// The enemy object holding each slot, or null when the slot is free.
	/// </summary>
	[HideInInspector]
	public GameObject[] OccupiedFightingPositions;
	/// <summary>
	/// True for slots whose enemy has arrived; the count of true entries drives the overrun check
	/// and the perfect-run flag.
	/// </summary>
	[HideInInspector]
	public bool[] IsEnemyReachedFightingPosition;

	// Right hand is used in a punch. 
	[SerializeField]
	protected GameObject HandPunch;

	// Left hand is used in blocking system
	[SerializeField]
	protected GameObject LeftHand;

	[SerializeField]
	protected GameObject PunchSFXLookup;

	[SerializeField]
	protected GameObject _superPowerButton;

	[SerializeField]
	protected Image _superPowerButtonIcon;

	[SerializeField]
	protected GameObject _meleeSFXPrefab;

	[SerializeField]
	private Texture2D _defaultLUT;
	#endregion

	#region Public variables
	public bool BlinkingTransition = true;
	public bool GameOverOnEnemyOverrun = true;

	public float movementSpeed;
	// Used for orientation of fighting postions
	public Transform cameraParent;
	#endregion

	#region Private&Protected area
	/// <summary>
	/// Set by subclasses; in CaptainController the first covers target picking and the second lasts
	/// from the throw until cleanup.
	/// </summary>
	protected bool _isInSuperTargeting;
	protected bool _isPerformingSuperPower;

	/// <summary>
	/// Flipped on every punch and passed to the animator, the sounds and TakeHit.
	/// </summary>
	protected bool _useRightHand;
	/// <summary>
	/// Static, so a single stun state is shared; StunPlayer rebuilds it when it belongs to an
	/// instance other than the current singleton.
	/// </summary>
	protected static GameTimer _stunTimer;
	protected Animator _animator;
	protected BaseInteractableObject _target;

	/// <summary>
	/// The icon layer saved in Awake, put back whenever the icon is re-enabled after being moved to
	/// layer 0.
	/// </summary>
	protected int _spIconLayer;

	protected abstract void Shoot(BaseInteractableObject target);
	public abstract void UseSuperPower();

	private int _score;
	private int _totalReachedCount;

	private Difficulty _gameDifficulty;
	private bool _bInitialized;

	private GameObject _meleePS;

	/// <summary>
	/// This property is read only, because Captain is performing super power quite differently than
	/// other heroes due to its nature.
	/// </summary>
	public bool IsPerformingSuperPower
	{
		get
		{
			return _isPerformingSuperPower;
		}
	}

	public bool IsInSuperTargeting
	{
		get
		{
			return _isInSuperTargeting;
		}
	}


	/// <summary>
	/// Only decides whether StunPlayer plays the Stunned animation; the stun timer and HUD effect
	/// run either way.
	/// </summary>
	protected bool CanBeStunned = true;
	#endregion

	public Texture2D DefaultLUT
	{
		get { return _defaultLUT; }
	}

	/// <summary>
	/// Write-only. Hidden consumes the meter and hides the button, Showing shows the button, Using
	/// hides it without consuming; every value is also forwarded to the UI manager.
	/// </summary>
	public ESuperMeterState SuperMeterState
	{
		set
		{
			Debug.Log("SuperMeterState: " + value);
			switch(value)
			{
			case ESuperMeterState.Hidden:
				Singleton<GameplayManager>.Instance.ConsumeSuperMeter();
				_superPowerButton.SetActive(false);
				break;

			case ESuperMeterState.Showing:
				_superPowerButton.SetActive(true);
				break;

			case ESuperMeterState.Using:
				_superPowerButton.SetActive(false);
				break;
			}

			BaseBehaviourSingleton<InGameUIManager>.Instance.SetSuperPowerState(value);
		}
	}

	// Flag when the Player has been hit, and gets stunned
	public bool isStunned 
	{
		get 
		{
			if (_stunTimer != null && _stunTimer.IsRunning == true)
			{
				return true;
			}

			return false;
		}
	}

	public void StunPlayer(float duration)
	{
		if (CanBeStunned)
		{
			_animator.SetTrigger("Stunned");
		}
		BaseBehaviourSingleton<InGameUIManager>.Instance.ShowStunEffectOnHUD(true);
		Singleton<RiftFade>.Instance.StunEffectOn(0.1f, 0.0f, () =>
		{
			// Fade-out delay is max(duration − 2, 0) + 0.5 s. For example, duration 2.0 gives 0.5
			// s and 3.0 gives 1.5 s, after a 0.1 s fade in.
			float onScreenTime = duration - 2.0f;
			if (onScreenTime < 0.0f)
			{
				onScreenTime = 0.0f;
			}
			onScreenTime += 0.5f;
			Singleton<RiftFade>.Instance.StunEffectOff(0.3f, onScreenTime, () =>
				{
					BaseBehaviourSingleton<InGameUIManager>.Instance.ShowStunEffectOnHUD(false);
				});
		});
		// Rebuilt when missing or owned by another instance; the handler that resumes search on
		// run-out is subscribed once for each new timer.
		if (_stunTimer == null || _stunTimer.RoutineRunner != BaseBehaviourSingleton<PlayerController>.Instance)
		{
			_stunTimer = new GameTimer(BaseBehaviourSingleton<PlayerController>.Instance);
			_stunTimer.OnTimerRanOut += Singleton<VRTargetingManager>.Instance.ActivateInteractibleSearch;
		}
		// A running stun is only lengthened. With 1 s left, a new 2 s stun restarts the timer at 2
		// s, while a 0.5 s stun is ignored. Search is stopped only when a new stun starts.
		if (_stunTimer.IsRunning == true)
		{
			if (_stunTimer.TimeLeft < duration)
			{
				_stunTimer.StartTimer(duration);
			}
			else
			{
				// Do nothing as timer is already running and has greater timer.
				return;
			}
		}
		else
		{
			_stunTimer.StartTimer(duration);
			Singleton<VRTargetingManager>.Instance.StopInteractibleSearch();
		}
	}

	/// <summary>
	/// Toggle search and the HUD effect directly, without touching the stun timer.
	/// </summary>
	public void OnStunStart()
	{
		Singleton<VRTargetingManager>.Instance.StopInteractibleSearch();
		BaseBehaviourSingleton<InGameUIManager>.Instance.ShowStunEffectOnHUD(true);
	}

	public void OnStunEnd()
	{
		Singleton<VRTargetingManager>.Instance.ActivateInteractibleSearch();
		BaseBehaviourSingleton<InGameUIManager>.Instance.ShowStunEffectOnHUD(false);
	}

	/// <summary>
	/// Drops the shared timer, so the next StunPlayer builds a new one with a fresh subscription.
	/// </summary>
	public void StopGameplay()
	{
		if (_stunTimer != null)
		{
			_stunTimer.StopTimer();
		}
		_stunTimer = null;
	}

	public virtual void StopSuperPower()
	{
	}

	/// <summary>
	/// Takes the first free slot in index order. When every slot is taken it returns Vector3.zero
	/// and leaves idx unchanged, so idx is the only sign of success.
	/// </summary>
	public Vector3 GetFightingPosition(ref int idx, Vector3 actorPosition, GameObject go)
	{
		Vector3 position = Vector3.zero;

		// Critical section: Find any free fighting position and return.
		lock (OccupiedFightingPositions)
		{
			for (int i = 0; i < OccupiedFightingPositions.Length; i++)
			{
				if (OccupiedFightingPositions[i] == null)
				{
					OccupiedFightingPositions[i] = go;
					IsEnemyReachedFightingPosition[i] = false;
					position = _fightingPositions[i].transform.position;
					idx = i;
					break;
				}
			}

			UpdateReachingInfo();
		}

		return position;
	}

	/// <summary>
	/// Takes the free slot nearest actorPosition. On equal distance the lower index wins, because
	/// only a strictly smaller distance replaces it. With no free slot it returns Vector3.zero and
	/// leaves idx unchanged.
	/// </summary>
	public Vector3 GetClosestFightingPosition(ref int idx, Vector3 actorPosition, GameObject go)
	{
		Vector3 position = Vector3.zero;
		int index = -1;

		// Critical section: Find the closest free fighting position and return.
		lock (OccupiedFightingPositions)
		{
			for (int i = 0; i < OccupiedFightingPositions.Length; i++)
			{
				if (OccupiedFightingPositions[i] == null)
				{
					if (index < 0)
						index = i;
					else
					{
						float deltaA = Vector3.Distance(_fightingPositions[i].transform.position, 
							actorPosition);
						float deltaB = Vector3.Distance(_fightingPositions[index].transform.position, 
							actorPosition);
						if (deltaA < deltaB)
						{
							index = i;
						}
					}
				}
			}

			if (index >= 0)
			{
				OccupiedFightingPositions[index] = go;
				IsEnemyReachedFightingPosition[index] = false;
				position = _fightingPositions[index].transform.position;
				idx = index;
			}
			UpdateReachingInfo();
		}

		return position;
	}

	public void EnemyReachedFightingPosition(int enemyID, bool status)
	{
		// Critical section: Update occupied position information.
		lock (IsEnemyReachedFightingPosition)
		{
			IsEnemyReachedFightingPosition[enemyID] = status;
			UpdateReachingInfo();
		}

		// Difficulty is read from GameplayManager on the first call and cached for later calls.
		if (GameOverOnEnemyOverrun)
		{
			int overrunValue = -1;
			if (_bInitialized == false)
			{
				_gameDifficulty = Singleton<GameplayManager>.Instance.GameDifficulty;
				_bInitialized = true;

			}

			// Threshold is every slot on EASY, 5 on NORMAL and 3 on HARD; any other value keeps
			// -1, which the count can never equal. For example, on HARD the third enemy to reach
			// its slot triggers game over.
			switch (_gameDifficulty)
			{
			case Difficulty.EASY:
				overrunValue = IsEnemyReachedFightingPosition.Length;
				break;
			case Difficulty.NORMAL:
				overrunValue = Gameplay.NormalDifficultyOverrunValue;
				break;
			case Difficulty.HARD:
				overrunValue = Gameplay.HardDifficultyOverrunValue;
				break;
			}

			// Game over when enough locations are occupied by enemies.
			if (_totalReachedCount == overrunValue)
			{
				Singleton<GameplayManager>.Instance.GameOver(FailureReason.OVERRUN);
			}
		}
	}

	/// <summary>
	/// Frees the slot, clears its reached flag, then recounts.
	/// </summary>
	public void ResetOccupiedPositionData(int idx)
	{
		// Critical section: Reset position data.
		lock (OccupiedFightingPositions)
		{
			OccupiedFightingPositions[idx] = null;
		}
		lock (IsEnemyReachedFightingPosition)
		{
			IsEnemyReachedFightingPosition[idx] = false;
			UpdateReachingInfo();
		} 
	}

	/// <summary>
	/// Inclusive: an enemy exactly 3.25 away is in range, the same bound Attack uses to choose a
	/// punch.
	/// </summary>
	public bool IsEnemyInMeleeZoneRange(EnemyInteractable enemy)
	{
		float distance = (enemy.transform.position - transform.position).magnitude;
		float meleeDistance = 3.25f;

		if (distance > meleeDistance)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Recounts reached slots from scratch; any nonzero count clears HasPerfectRun, which is never
	/// set back to true here.
	/// </summary>
	private void UpdateReachingInfo()
	{
		int count = 0;
		for (int i = 0; i < IsEnemyReachedFightingPosition.Length; i++)
		{
			if (IsEnemyReachedFightingPosition[i])
			{
				count += 1;
			}
		}

		_totalReachedCount = count;

		if (count > 0)
		{
			Singleton<GameplayManager>.Instance.HasPerfectRun = false;
		}
	}

	public virtual void Attack(BaseInteractableObject target)
	{
		// Farther than 3.25 shoots; 3.25 or closer punches.
		if ((target.transform.position - transform.position).magnitude > 3.25f)
		{
			Shoot(target);
		}
		else
		{
			Punch(target);
		}
	}

	protected virtual void Punch(BaseInteractableObject target)
	{
		_target = target;
		Singleton<VRTargetingManager>.Instance.StopInteractibleSearch();
		_animator.SetTrigger("Punch");
		_useRightHand = !_useRightHand;
		_animator.SetBool("UseRightHand", _useRightHand);
		// Search resumes after 1 s through ActivateInteractibleSearch, which skips it if a stun is
		// running by then.
		Invoke(ActivateInteractibleSearch, 1.0f);

		Singleton<ATManager>.Instance.PlayPunch(_useRightHand);
	}

	/// <summary>
	/// Damage goes to the enemy resolved from the stored target. The new control ray only confirms
	/// that something is still hit within 3.0 (2.5 + 0.5).
	/// </summary>
	public void DeliverDamage(int damageValue)
	{
		// If player stunned do nothing and exit.
		if (isStunned || _target == null)
		{
			Debug.LogWarning("Stunned or target null");
			return;
		}

		EnemyBase enemy; 

		if (_target is SpecialMeleeEnemyInteractable)
		{
			enemy = (_target as SpecialMeleeEnemyInteractable).ownerEnemy;
		}
		else
		{
			enemy = _target.GetComponentInChildren<EnemyBase>();
		}

		if(enemy == null)
		{
			Debug.LogWarning("There is no enemy!");
			return;
		}

		// Special options for avoiding null or default target, when enemy big colliders are disabled
		bool wasEnemyColliderEnabled = false;
		// The collider is switched on only for the control ray so the ray can hit the large enemy,
		// then set back to its earlier state.
		if (enemy is LargeHenchmenEnemy)
		{
			wasEnemyColliderEnabled = enemy.Collider.enabled;
			enemy.Collider.enabled = true;
		}

		// Replaces _target with whatever the ray hits now, so later calls use that object.
		_target = Singleton<VRTargetingManager>.Instance.ShootControlRay();

		// Return back to the previous state
		if (enemy is LargeHenchmenEnemy)
		{
			enemy.Collider.enabled = wasEnemyColliderEnabled;
		}

		// Target can be null even after Shoot Control Ray call. Exit.
		if (_target == null)
		{
			Debug.LogWarning("Target was lost!");
			return;
		}

		// An enemy between 3.0 and 3.25 away is punched by Attack but receives no damage here.
		if (Vector3.Distance(_target.transform.position, this.transform.position) > Gameplay.MeleeCombatDistance +0.5f)
		{
			Debug.LogWarning("Target is too far to deliver melee damage!");
			return;
		}
		
		// Force points from the punching hand to the enemy's punch target and is scaled by 20 ×
		// 0.7 = 14.
		Vector3 forceVector = (enemy.PunchingTarget.position - HandPunch.transform.position).normalized;
		enemy.ReceiveDamage(forceVector * Gameplay.DiskForceMultiplier * Gameplay.PunchForceMultiplier, damageValue);
		StartCoroutine("SpawnMeleeSFX");
		enemy.TakeHit(!_useRightHand);

		Singleton<ATManager>.Instance.PlayPunchHit(_useRightHand);
	}

	public void AddScore(int score)
	{
		_score += score;
	}

	public int Score
	{
		get 
		{
			return _score;
		}
	}

	public void MoveTo(Vector3 position)
	{
		if (BlinkingTransition == false)
		{
			StartCoroutine(MoveToRoutine(position));
		}
		else
		{
			StartCoroutine(BlinkingMovementRoutine(position));
		}
	}

	public void OrientTheFightingPositions(Quaternion rotation)
	{
		_fightingPositionsParent.transform.rotation = rotation;
	}

	private IEnumerator MoveToRoutine(Vector3 position)
	{
		// Ends only on exact equality. MoveTowards lands on the target once a step covers the
		// remaining distance, which needs a positive movementSpeed.
		while (transform.position != position)
		{
			// Moving by watching on speed.
			var step = movementSpeed * Time.deltaTime; // calculate distance to move
			transform.position = Vector3.MoveTowards(transform.position, position, step);
			yield return new WaitForEndOfFrame();
		}
		yield return null;
	}

	/// <summary>
	/// The coroutine ends after one frame; the teleport happens in the 0.2 s fade-out callback and
	/// is followed by a 0.3 s fade in.
	/// </summary>
	private IEnumerator BlinkingMovementRoutine(Vector3 position)
	{
		Singleton<RiftFade>.Instance.FadeOut(0.2f, 0.0f, () =>
			{
				transform.position = position;
				Singleton<RiftFade>.Instance.FadeIn(0.3f, 0f);
			});
		yield return null;
	}

	#region MonoBehaviour interface
	protected virtual void Awake()
	{
		RegisterSingleton(this);

		_animator = GetComponentInChildren<Animator>();
		// Every slot starts free and unreached.
		int count = _fightingPositions.Length;
		OccupiedFightingPositions = new GameObject[count];
		IsEnemyReachedFightingPosition = new bool[count];
		for (int i = 0; i < count; i++)
		{
			OccupiedFightingPositions[i] = null;
			IsEnemyReachedFightingPosition[i] = false;
		}

		// Until the full game is loaded, the player has a disabled super power button
		_superPowerButton.SetActive(false);

		// One melee effect instance is created here and reused by every SpawnMeleeSFX call; it
		// starts inactive under PunchSFXLookup.
		_meleePS = (GameObject) Instantiate(_meleeSFXPrefab, Vector3.zero, Quaternion.identity);
		_meleePS.transform.SetParent(PunchSFXLookup.transform, false);
		_meleePS.SetActive(false);

		_spIconLayer = _superPowerButtonIcon.gameObject.layer;
	}

	protected virtual void Start()
	{
		Singleton<TonemappingManager>.Instance._FirstLUT = _defaultLUT;
		Singleton<TonemappingManager>.Instance.UpdateLUT();
	}
	#endregion


	#region For Inheritance Classes
	protected void ActivateInteractibleSearch()
	{
		if (_stunTimer == null || _stunTimer.IsRunning == false)
		{
			Singleton<VRTargetingManager>.Instance.ActivateInteractibleSearch();
		}
	}

	protected IEnumerator SpawnMeleeSFX()
	{
		if (_meleeSFXPrefab == null)
			yield break;

		// Detached with its world pose kept so the effect stays where the punch landed. It is
		// enabled a frame later, shown for 0.5 s, then reattached with zero local offset.
		_meleePS.SetActive(false);
		_meleePS.transform.SetParent(null, true);
		yield return null;

		_meleePS.SetActive(true);
		yield return new WaitForSeconds(0.5f);

		_meleePS.SetActive(false);
		_meleePS.transform.SetParent(PunchSFXLookup.transform, false);
		_meleePS.transform.localPosition = Vector3.zero;
		_meleePS.transform.localRotation = Quaternion.identity;
	}

	protected IEnumerator SlomoSuperPowerAvailabilityRoutine()
	{
		float superPowerDisableDurationAfterSlomo = 2.0f;
		float currentDisableDuration = 0.0f;
		bool disabled = false;
		while(true)
		{
			// Any timeScale other than 1 resets the counter; the icon is disabled only if the
			// button is active at that moment.
			if(Time.timeScale != 1.0f)
			{
				currentDisableDuration = 0.0f;

				if(_superPowerButton.activeInHierarchy)
				{
					_superPowerButtonIcon.gameObject.layer = 0;
					disabled = true;
				}
			}
			else if(disabled)
			{
				// After time returns to 1, the icon comes back on the first frame with more than
				// 2.0 s of deltaTime gathered; new slow motion before then restarts the count.
				if(currentDisableDuration > superPowerDisableDurationAfterSlomo)
				{
					_superPowerButtonIcon.gameObject.layer = _spIconLayer;
					disabled = false;
				}

				currentDisableDuration += Time.deltaTime;
			}

			yield return null;
		}
	}

	/// <summary>
	/// Starts and stops the routine by name, which is how StopCoroutine finds a coroutine started
	/// from a string. Disabling leaves the icon on layer 0.
	/// </summary>
	public void SetSuperPowerButtonTracking(bool bEnabled)
	{
		if(bEnabled)
		{
			_superPowerButtonIcon.gameObject.layer = _spIconLayer;
			StartCoroutine("SlomoSuperPowerAvailabilityRoutine");
		}
		else
		{
			_superPowerButtonIcon.gameObject.layer = 0;
			StopCoroutine("SlomoSuperPowerAvailabilityRoutine");
		}
	}
	#endregion
}
