/*
 * Drives one level beacon in the war room: its animator state, its info panel, its leaderboard
 * panel and the launch of its level. LevelTypeHelper assigns the level ID, character, type and
 * back-reference, then calls InitMainPanel and InitLeaderboard; until then those fields hold
 * defaults. Show runs when the beacon is selected. It notifies listeners, subscribes to the
 * gaze-collapse event so that looking away hides the panel, and asks the scene helper to hide the
 * other beacons. LoadGameLevel hands the level to WarroomManager, and its callback applies the
 * booster choice, hides the panel and initializes the gameplay UI.
 */
using UnityEngine;
using System;
using Warroom;
using TorbeDor;
using UnityEngine.SocialPlatforms;

public class LevelInfoController : MonoBehaviour {
	[SerializeField]
	Animator _beaconAnimator;

	[SerializeField]
	PowerUpConfirmationPanel _powerupConfirmPanel;
	
	[SerializeField]
	LevelInfoMainPanel _mainPanel;
	[SerializeField]
	LevelInfoLeaderboardPanel _leaderboardPanel;
	
	public VRStopGazeCollapseable StopGazeCollapseable;
	[HideInInspector]
	public LevelTypeHelper LevelTypeHelper;
	
	private bool _bAlreadyShowing = false;	
	ILeaderboard _leaderboard;
	[HideInInspector]
	public int _levelID;
	
	[HideInInspector]
	public Character CharacterType;
	[HideInInspector]
	public ELevelType LevelType;
	[HideInInspector]
	public Action OnBeaconSelected;
	
	WarroomLevelBeaconsHelper _levelBeaconsHelper;
	
    ELevelBeaconState _beaconState;
    /// <summary>
    /// Setting the state also applies it: Inactive and Active enable the object and fire the
    /// animator trigger of the same name, while Hidden deactivates the whole object. The backing
    /// field is stored after the switch, so a value with no case is recorded without any visual
    /// change.
    /// </summary>
    public ELevelBeaconState BeaconState
    {
        get { return _beaconState; }
        set 
        {
            switch (value) 
            {
                case ELevelBeaconState.Inactive:

                    gameObject.SetActive (true);
                    _beaconAnimator.SetTrigger ("Inactive");
                    // An inactive beacon hides the alert icon, whereas the Active case asks the
                    // main panel whether the icon should show.
                    _mainPanel.HideAlertIcon ();
                    break;

                case ELevelBeaconState.Active:

                    gameObject.SetActive (true);
                    _beaconAnimator.SetTrigger ("Active");
                    AlertIconHandler ();
                    break;

                case ELevelBeaconState.Hidden:
                    gameObject.SetActive (false);
                    break;
            }
            _beaconState = value; 
        }
    }
    
    /// <summary>
    /// Tutorial beacons skip the check, so their alert icon keeps whatever state it already had.
    /// </summary>
    void AlertIconHandler ()
    {
        if (LevelType != ELevelType.TUTORIAL) 
        {
            _mainPanel.CheckAlertIconVisibility ();
        }
    }

    public void Show ()
    {        
        if (OnBeaconSelected != null)
        {
            OnBeaconSelected ();  
        }
        
        // HandleOnCollapse removes this handler again, so each Show adds one subscription that
        // lasts until the next collapse.
        StopGazeCollapseable.OnCollapse +=HandleOnCollapse;
		StopGazeCollapseable.StartGazeCollapseTracking ();		
		
		// Passes this beacon's character and its LevelTypeHelper to the scene's
		// WarroomLevelBeaconsHelper, which Awake looked up.
		_levelBeaconsHelper.HidelAllExcept(CharacterType, LevelTypeHelper);
		
		_mainPanel.SetProgressFilled();
		_mainPanel.Show ();
    }
    
	public void Hide ()
	{
        // Assigning Active again runs the setter, which re-fires the Active trigger and rechecks
        // the alert icon. Any other state is left untouched before the main panel hides.
        if (_beaconState == ELevelBeaconState.Active) 
        {
            BeaconState = ELevelBeaconState.Active;
        } 
        _mainPanel.Hide();
    }
    
    public void ShowPowerupConfirmationPanel()
    {
    }
    
    public void SetLeaderboardPanelVisibility (bool bVisible)
    {    	
    	_leaderboardPanel.SetVisibility(bVisible);		
    }
		
	public void LoadGameLevel(bool withBooster)		
	{		
	    // The lambda runs only when WarroomManager invokes it, so the booster flag is set on the
	    // gameplay manager at that moment and not now.
	    WarroomManager.OnPlayButtonPressed(_levelID, CharacterType, () => {	
	    	
	        GameplayManager.Instance.UsingBooster = withBooster;
			Hide ();
			
            InGameUIManager.Instance.InitializeGameplayUI();
	    });
		
	}
	
	/// <summary>
	/// Called when the gaze tracker reports a collapse; unsubscribing here pairs with the
	/// subscription made in Show.
	/// </summary>
	void HandleOnCollapse ()
	{
		Hide ();
		StopGazeCollapseable.OnCollapse -=HandleOnCollapse;
	}
    
    /// <summary>
    /// Picks the icon from the helper's customization asset by LevelType, and a type with no case
    /// yields null. LevelTypeHelper must already be assigned.
    /// </summary>
    public Sprite BeaconSprite
    {
        get
        {
            Sprite tmpSprite = null;

            switch (LevelType)
            {
                case ELevelType.GAMEPLAY:

                    tmpSprite = LevelTypeHelper.BeaconCustomization.GameplayIcon;

                    break;

                case ELevelType.BOSS:

                    tmpSprite = LevelTypeHelper.BeaconCustomization.BossIcon;

                    break;

                case ELevelType.TUTORIAL:

                    tmpSprite = LevelTypeHelper.BeaconCustomization.TutorialIcon;

                    break;

            case ELevelType.SECRET:

                tmpSprite = LevelTypeHelper.BeaconCustomization.SecretIcon;

                break;
            }

            return tmpSprite;
        }
    }

    private void HideAll_internal()
	{		
		_mainPanel.Hide();
		_leaderboardPanel.Hide ();
        _mainPanel.ResetStars ();
	}		
	/// <summary>
	/// Hides the panel at startup, before LevelTypeHelper has assigned any level data, then looks
	/// up the beacons helper that Show relies on.
	/// </summary>
	void Awake () 
	{
		Hide ();		
		_levelBeaconsHelper = Constants.Scene.GetHelperInContent<WarroomLevelBeaconsHelper>();		
	}
	
	public void InitMainPanel()
	{
	    _mainPanel.Initialize();
	}
	
	public void InitLeaderboard()
	{		
        // The leaderboard ID is the long scene name for this level and character, so _levelID and
        // CharacterType must be set before this call.
        string leaderboardID = ScreenManager.Instance.GetLongSceneNameByLevelID(_levelID, CharacterType);
	    
	    _leaderboard = CALeaderboard.Instance.CreateLeaderboard(leaderboardID);
		_leaderboardPanel.ResetRankingAndTimings ();

		// Without an authenticated local user, the load is handed to CALeaderboard with the same
		// callback; otherwise scores load at once.
		if (!UnityEngine.Social.localUser.authenticated) 
		{
			CALeaderboard.Instance.LoadLeaderboarAfterAuth(_leaderboard, BoardLoadCallback);
			return;
		}
		
		_leaderboard.LoadScores(BoardLoadCallback);		
	}
	
	/// <summary>
	/// Both load paths end here. The panel receives the leaderboard only on success, and a failure
	/// is only logged.
	/// </summary>
	void BoardLoadCallback (bool success)
	{		
		if (success)
		{
			_leaderboardPanel.SetLeaderboard(_leaderboard);
		}
		else
		{
			Debug.LogError ("The player doesn't authenticated.");
		}
	}
}
