/*
 * Holds the inspector settings of one level beacon and pushes them into the LevelInfoController
 * among its children; it also answers whether the level is unlocked. Initialization is lazy and
 * runs either one frame after Start or on the first BeaconState assignment, whichever comes first.
 * It also initializes the controller's main panel and leaderboard. Until then, requests to show or
 * hide the controller are ignored.
 */
using Warroom;
using TorbeDor;
using System;
using System.Text;
using System.Collections;
using UnityEngine;

public class LevelTypeHelper : MonoBehaviour {
	
	public int LevelID;
	public Character CharacterType;
	public String DisplayingLevelName;
	public ELevelType _levelType;
	public LevelBeaconCustomizationScriptableObject BeaconCustomization;
	
	private LevelInfoController _infoController;

	/// <summary>
	/// Waits one frame before initializing. If BeaconState was set in the meantime, initialization
	/// has already run and is skipped here.
	/// </summary>
	private IEnumerator Start()
	{
		yield return null;

		if (_infoController == null)
		{
			Initialize ();
		}
	}

	void Initialize()
	{
		// The true argument includes inactive children, so a controller whose object is hidden is
		// still found.
		_infoController = GetComponentInChildren<LevelInfoController>(true);
		_infoController._levelID = LevelID;
		_infoController.CharacterType = CharacterType;
		_infoController.LevelTypeHelper = this;

		_infoController.LevelType = _levelType;

		// Initializing main panel
		_infoController.InitMainPanel();

		// Initializing leaderboard.
		_infoController.InitLeaderboard();

		// If it's a tutorial level, we need to perform some extra steps.
		// It's the case the game wasn't completed yet and the tutorial beacon should be pointed out.
		if (_levelType == ELevelType.TUTORIAL && !TutorialManager.IsFinished ()) 
		{
			PickTutorialLevelHelper helper = Constants.Scene.GetHelperInContent<PickTutorialLevelHelper>();

			// With no such helper in the scene, the tutorial beacon gets no extra selection
			// handler.
			if (helper != null)
			{
				_infoController.OnBeaconSelected += helper.OnBeaconSelected_handler;
			}
		}
	}

    public ELevelBeaconState BeaconState
    {
        get
        {
			// Unlike the setter, the getter does not initialize, so it must not be read before the
			// controller is assigned.
			return _infoController.BeaconState;
        }

        set 
		{ 

			if (_infoController == null) 
			{
				Initialize();
			}
			
			_infoController.BeaconState = value; 
		}

    }

    public void ShowInfoController()
    {
		if (_infoController != null)
			_infoController.Show();
	}

	public void HideInfoController()
	{
		if (_infoController != null)
			_infoController.Hide();
	}
	
	/// <summary>
	/// Tutorial levels, gameplay level 0 and Cougar level 3 count as unlocked without any lookup.
	/// Other levels ask a manager, and a missing scene name leaves the level locked.
	/// </summary>
	public bool IsUnlocked
	{
		get
		{
			if (_levelType == ELevelType.TUTORIAL)
				return true;

			if (_levelType == ELevelType.GAMEPLAY && LevelID == 0)
				return true;

			if (CharacterType == Character.Cougar && LevelID == 3)
				return true;
			

			if (_levelType == ELevelType.SECRET)
			{
				// Adding the enum to a string uses its name, for example "Cougar.SECRET", and the
				// level counts as unlocked only when the result equals 1.
				return LockedContentManager.IsUnlocked(CharacterType + ".SECRET") == 1;				
			}
			else
			{
				string levelName = ScreenManager.Instance.GetSceneNameByLevelID(LevelID, CharacterType);				
				if (!String.IsNullOrEmpty(levelName))
				{
					// Builds an ID made of the character name, a dot and the scene name, such as
					// "Cougar.SceneName", for PlayerProgress.
					StringBuilder itemID = new StringBuilder();
					itemID.Append(CharacterType.ToString());
					itemID.Append(".");
					itemID.Append(levelName);
											
					return PlayerProgress.IsLevelUnlocked(itemID.ToString());					
				}
			}

			return false;
		}
	}	
}
