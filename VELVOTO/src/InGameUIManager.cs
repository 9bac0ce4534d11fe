/*
 * Registered singleton that owns the HUD objects and switches between two modes: gameplay, with a
 * character-specific HG_HUD_MainPanel, and the war room, with a WarroomHUD_Reticle.
 * InitializeGameplayUI or InitializeWarroomUI builds the needed HUD once, records the mode in
 * _isGameplayUI and toggles visibility; hover and progress calls then go to the reticle that mode
 * selects. It also formats the clock, animates the super meter over one second in a coroutine,
 * swaps stun materials, manages the victory panel and routes its buttons to the gameplay outro
 * state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TorbeDor;
using System;
using UnityEngine.SceneManagement;

public class InGameUIManager : BaseBehaviourSingleton<InGameUIManager> {
	
	[Header("Character Prefabs")]
	[SerializeField] private GameObject _heroGuyHUDPrefab;
	[SerializeField] private GameObject _spaceManHUDPrefab;
	[SerializeField] private GameObject _cougarHUDPrefab;

	[SerializeField] [Header("Other HUD Prefabs")]
	private GameObject _warRoomHUDPanelPrefab;
	[SerializeField] private GameObject _victoryPanelPrefab;
	
	[SerializeField] [Header("Misc")] 
	private Transform _GenericHUDParent;
	[SerializeField] private Transform _mainHUDPanelParent;
	[SerializeField] private Transform _warroomHUDPanelParent;
	[SerializeField] private Transform _victoryPanelParent;
	
	public Canvas HUDCanvas;

	[SerializeField] private Material _normalHUDMaterial;
	[SerializeField] private Material _stunnedHUDMaterial;

	[SerializeField] private GameObject _slomoFXGO;

	private Character _currentCharacterType;

	[HideInInspector] public ECharacterBios UnlockedBIO;
	[HideInInspector] public string VictoryPanelNextLevelPrettyName;
	[HideInInspector] public Character UnlockedCharacterWallpaper;
	
	// Warroom panel stuff
	private bool _isGameplayUI;
	private WarroomHUD_Reticle _warroomHUDReticle;
	private VictoryPanel _victoryPanel;
	private HG_HUD_MainPanel _mainHUDPanel;
	
	/// <summary>
	/// Replaces any existing HUD with the given character's one.
	/// </summary>
	public Character CharacterHUDType
	{
		set
		{
            // The old HUD is destroyed first; unlike InitializeGameplayUI, this setter always
            // rebuilds, even for the same character.
            if(_mainHUDPanel != null)
                Destroy(_mainHUDPanel.gameObject);

            if (value == Character.HeroGuy)
			{
                GameObject HGHUDInstance = Instantiate(_heroGuyHUDPrefab);
                // false keeps the prefab's local layout under the parent.
                HGHUDInstance.transform.SetParent(_mainHUDPanelParent,false);
                _mainHUDPanel = HGHUDInstance.GetComponent<HG_HUD_MainPanel>();
			}
			else if (value == Character.SpaceMan)
			{
                GameObject HGHUDInstance = Instantiate(_spaceManHUDPrefab);
                HGHUDInstance.transform.SetParent(_mainHUDPanelParent, false);
                _mainHUDPanel = HGHUDInstance.GetComponent<HG_HUD_MainPanel>();
            }
			else if (value == Character.Cougar)
			{
                GameObject HGHUDInstance = Instantiate(_cougarHUDPrefab);
                HGHUDInstance.transform.SetParent(_mainHUDPanelParent, false);
                _mainHUDPanel = HGHUDInstance.GetComponent<HG_HUD_MainPanel>();
            }
			
			_currentCharacterType = value;
		}
	}
	
	public bool VictoryPanelVisible
	{
		set
		{
			// Every set, true or false, stops the interactable search and turns on the VR input
			// module first.
			Singleton<VRTargetingManager>.Instance.StopInteractibleSearch();
			Singleton<VRTargetingManager>.Instance.ActivateVRInputModule();
			
			if (value)
			{
				if (_victoryPanel == null)
				{
					GameObject VictoryPanelInstance = Instantiate(_victoryPanelPrefab);
					// Parenting under the generic HUD parent with local values, then moving to the
					// victory parent while keeping world position, places the panel where the
					// generic parent's layout puts it.
					VictoryPanelInstance.transform.SetParent(_GenericHUDParent,false);
					VictoryPanelInstance.transform.SetParent(_victoryPanelParent,true);
					
					Quaternion vpRotation = VictoryPanelInstance.transform.localRotation;
					Vector3 vpEulers = vpRotation.eulerAngles;
					// Only the roll is cleared, keeping pitch and yaw; local eulers (10, 30, 5)
					// become (10, 30, 0).
					vpEulers.z = 0;
					Quaternion newVPRotation = Quaternion.Euler(vpEulers);
					VictoryPanelInstance.transform.localRotation = newVPRotation;

					_victoryPanel = VictoryPanelInstance.GetComponent<VictoryPanel>();
				}
				
				// Initialize runs on every show, including for a panel reused from an earlier
				// show.
				_victoryPanel.Initialize();
				_victoryPanel.SetVisibility(value);
			}
			else if (_victoryPanel != null)
			{
				_victoryPanel.SetVisibility(value);
				// Hiding destroys the panel, so the next show builds a new one.
				Destroy(_victoryPanel.gameObject);
			}
		}
	}

	public bool WarroomHUDVisible
	{
		set
		{
			if (_warroomHUDReticle != null)
			{
				if (value)
				{
					_warroomHUDReticle.Show();
				}
				else
				{
					_warroomHUDReticle.Hide();
				}
			}
		}
	}
	
	public bool GameHUDVisible
	{
		set
		{
			if (_mainHUDPanel != null)
			{
				if (value)
				{
					_mainHUDPanel.Show();
				}
				else
				{
					_mainHUDPanel.Hide();
				}
			}
		}
	}
	
	public void AddHiddenCollectible()
	{
		// Goes through the panel's setter, which redraws all icons for the new count.
		_mainHUDPanel.CollectibleCount++;
    }

    public void SetSuperPowerState(ESuperMeterState state)
    {
        _mainHUDPanel.SuperPowerArrowState = state;
        // Using also empties the meter right away.
        if (state == ESuperMeterState.Using)
        {
            _mainHUDPanel.SuperMeter.Reset();
        }
    }

    public void ResetSuperMeter()
    {
        if (_mainHUDPanel != null && _mainHUDPanel.SuperMeter != null)
        {
            _mainHUDPanel.SuperMeter.Reset();
            _mainHUDPanel.SuperPowerArrowState = ESuperMeterState.Hidden;
            // Stops the running meter animation by name, which works because SetSuperMeterValue
            // started it by name.
            StopCoroutine("SuperMeterValueUpdateRoutine");
        }
    }

    public float GameTime
    {
        set
        {
            if (_mainHUDPanel != null)
            {
                if (Mathf.Approximately(value, 0f))
                {
                }

                // lifted from http://stackoverflow.com/questions/2727231/a-timespan-has-to-be-converted-to-string
                TimeSpan ts = TimeSpan.FromSeconds(value);
                // Only the minutes and seconds parts are shown, so hours wrap: 3725 s is 1 h 2 min
                // 5 s and shows 02:05.
                string formattedTimeString = string.Format("{0:D2}:{1:D2}", ts.Minutes, ts.Seconds);
                _mainHUDPanel.GameTime = formattedTimeString;
            }
        }
    }

    public int CollectibleCount
	{
		get
		{
			return _mainHUDPanel.CollectibleCount;
		}
		set
		{
			if (_mainHUDPanel != null)
			{
				_mainHUDPanel.CollectibleCount = value;
			}
		}
	}

	public void OnReturnToWarroom()
	{
		// The cast assumes the current state is the outro state; a state of any other type throws
		// here.
		var gameOutroState = (GameplayOutroState)Singleton<GameplayManager>.Instance.CurrentGameplayScreen.CurrentGameplayState;

		if(gameOutroState)
		{
		    gameOutroState.BackToWarRoom();
		}
    }

    public void OnContinueToNextLevel()
	{
		var gameOutroState = (GameplayOutroState)Singleton<GameplayManager>.Instance.CurrentGameplayScreen.CurrentGameplayState;

		if(gameOutroState)
		{
		    gameOutroState.ContinueToNextLevel();
		}
	}
	
	public void OnRestartLevel()
    {
        // Tonemapping shutdown, victory panel removal and the restart all run inside the callback
        // passed to the fade.
        Singleton<RiftFade>.Instance.FadeOut(0.2f, 0f, () =>
        {
            Singleton<TonemappingManager>.Instance.Shutdown();

            VictoryPanelVisible = false;

            ScreenManager.Instance.GameOver(FailureReason.RESTART);
        });
    }

	public void StopAllRoutines()
	{
		StopAllCoroutines();
	}
	
	public void SetSuperMeterValue( float val )
	{
		// Cancels any earlier meter animation so two never run at once; note it stops every
		// coroutine on this manager.
		StopAllCoroutines();
		StartCoroutine("SuperMeterValueUpdateRoutine", val);
	}
	
	private IEnumerator SuperMeterValueUpdateRoutine( float val )
	{
		SuperMeter sm = _mainHUDPanel.SuperMeter;
		// Starts from the meter's current value, so a retarget mid-animation continues from where
		// it stopped.
		float startValue = sm.TotalMeterValue;
		float destValue = val;
		float currentValue = startValue;
		float startTime = Time.time;
		float timeLength = 1f;
		float dt = 0f;
		
		while (dt < timeLength)
		{
			// dt is the fraction of the one-second span elapsed; 0.25 s in, the meter sits a
			// quarter of the way from start to target. Lerp clamps past 1, and the final set pins
			// the exact target.
			dt = (Time.time - startTime)/timeLength;
			currentValue = Mathf.Lerp(startValue, destValue, dt);
			sm.SetMeterValue(currentValue);
			yield return null;
		}
		sm.SetMeterValue(val);
	}

    public int filledSegments
    {
        get
        {
            SuperMeter sm = _mainHUDPanel.SuperMeter;
            // Counts whole segments filled: 2.7 gives 2.
            return (int)Mathf.Floor(sm.TotalMeterValue);
        }
    }

	public void ShowStunEffectOnHUD( bool bVisible )
	{
		if (bVisible)
		{
			_mainHUDPanel.StunEffect(_stunnedHUDMaterial);
			// The stun sound plays only when the effect turns on.
			Singleton<ATManager>.Instance.PlaySound(EStandartSounds.PlayerStun);
		}
		else
		{
			_mainHUDPanel.StunEffect(_normalHUDMaterial);
		}
	}

	public virtual void Awake()
	{
		RegisterSingleton(this);
		
		GameObject GameManagers = GameObject.FindGameObjectWithTag("GameManagers");
		if (GameManagers != null)
		{
			// All scenes have their own UI
			if (_mainHUDPanel != null)
			{
				_mainHUDPanel.Show();
			}
		}

		_slomoFXGO.gameObject.SetActive(false);
	}

	public bool SlowMotionStateVisible
	{
		set
		{
			_slomoFXGO.SetActive(value);
			// The slow-motion start sound plays on every set, including when hiding.
			Singleton<ATManager>.Instance.PlaySound(EStandartSounds.SlowMoStart);
		}
	}

	public void InitializeGameplayUI()
	{
		// Reuses an existing HUD, so a character change needs DestroyGameplayUI or
		// CharacterHUDType first.
		if(_mainHUDPanel == null)
		{
			Character charType = Singleton<GameplayManager>.Instance.GetCurrentCharacter();
	
			GameObject prefabToInstantiate = null;

			if(charType == Character.HeroGuy)
			{
				prefabToInstantiate = _heroGuyHUDPrefab;
			}
			else if(charType == Character.SpaceMan)
			{
				prefabToInstantiate = _spaceManHUDPrefab;
			}
			else if(charType == Character.Cougar)
			{
				prefabToInstantiate = _cougarHUDPrefab;
			}
			else
			{
				Debug.LogError("WRONG CHARACTER TYPE");
			}
			
			GameObject HGHUDInstance = Instantiate(prefabToInstantiate);
			// Parented with world values kept, so local position, rotation and scale are reset
			// right after to sit on the parent.
			HGHUDInstance.transform.SetParent(_mainHUDPanelParent);

			HGHUDInstance.transform.localPosition = Vector3.zero;
			HGHUDInstance.transform.localRotation = Quaternion.identity;
			HGHUDInstance.transform.localScale = Vector3.one;
			
			_mainHUDPanel = HGHUDInstance.GetComponent<HG_HUD_MainPanel>();
		} 
		
		_isGameplayUI = true;
		WarroomHUDVisible = false;
		GameHUDVisible = true;
	}
	
	public void DestroyGameplayUI()
	{
		if(_mainHUDPanel != null)
        {
			Destroy(_mainHUDPanel.gameObject);
		}
	}
	
	public void InitializeWarroomUI()
	{
		if(_warroomHUDReticle == null)
		{
			GameObject warroomHUDInstance = Instantiate(_warRoomHUDPanelPrefab);
			warroomHUDInstance.transform.SetParent(_warroomHUDPanelParent);
			
			warroomHUDInstance.transform.localPosition = Vector3.zero;
			warroomHUDInstance.transform.localRotation = Quaternion.identity;
			warroomHUDInstance.transform.localScale = Vector3.one;
			
			_warroomHUDReticle = warroomHUDInstance.GetComponent<WarroomHUD_Reticle>() ;
		}

		_isGameplayUI = false;
		WarroomHUDVisible = true;
		GameHUDVisible = false;
	}
	
	public void ShowTargetProgressIndicator()
	{
		// _isGameplayUI, false until InitializeGameplayUI sets it, picks which reticle gets the
		// hover; on the gameplay side this reaches the panel's empty HoverOn.
		if (_isGameplayUI)
		{
			if (_mainHUDPanel != null)
			{
				_mainHUDPanel.HoverOn();
			}
		}
		else
		{
			if (_warroomHUDReticle != null)
			{
				_warroomHUDReticle.HoverOn();
			}
		}
	}
	
	public void HideTargetProgressIndicator()
	{
		
		if (_isGameplayUI)
		{
			if (_mainHUDPanel != null)
			{
				_mainHUDPanel.HoverOff();
			}
		}
		else
		{
			if (_warroomHUDReticle != null)
			{
				_warroomHUDReticle.HoverOff();
			}
		}
		
	}
	
	
	
	public void NotifyActionAreaStart()
	{
		_mainHUDPanel.NotifyActionAreaStart();
		Singleton<ATManager>.Instance.PlaySound(EStandartSounds.AreaStart);
	}
	
	public void NotifyActionAreaClear()
	{
		_mainHUDPanel.NotifyActionAreaClear();
		Singleton<ATManager>.Instance.PlaySound(EStandartSounds.AreaClear);
	}
	
	public void SetProgressValue( float progress, float totalTime)
	{
		// Progress goes to the reticle of the current mode; the gameplay panel starts its timed
		// fill only on the first positive value.
		if (_isGameplayUI)
		{
			_mainHUDPanel.SetProgressValue(progress, totalTime);
		}
		else
		{
			_warroomHUDReticle.SetProgressValue(progress, totalTime);
		}
	}

    public void ShowUnlockOnVictoryScreenForBIO(ECharacterBios bio)
    {
    }

    public void ShowUnlockOnVictoryScreenForNextLevel(string levelName)
    {
    }
}
