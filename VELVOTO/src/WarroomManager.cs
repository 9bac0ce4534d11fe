/*
 * A static hub for war-room scene state. Initialize looks up any scene helpers it does not already
 * hold, then either shows the boss-defeated congratulations panel or reapplies the remembered
 * character, and sets the level screen type to WarRoom. Deinitialize clears only the environment,
 * beacon, level-info and congratulations references, and the remembered character survives it, so
 * the next Initialize restores the selection. Character selection, level start (a fade-out
 * followed by a scene transition) and lighting changes all go through the cached helpers, so
 * Initialize must run first.
 */
using System;
using UnityEngine;
using TorbeDor;





public static class WarroomManager
{
    #region Public methods

    public static void Initialize()
    {
        // Each lookup runs only while its field is null, so the character, light and play-button
        // helpers kept after Deinitialize are reused rather than fetched again.
        if (_environmentHelper == null)
        {
            _environmentHelper = Constants.Scene.GetHelperInContent<WarroomEnvironmentHelper>();
        }

        if (_levelBeacondsHelper == null)
        {
            _levelBeacondsHelper = Constants.Scene.GetHelperInContent<WarroomLevelBeaconsHelper>();
        }

        if (_characterHelper == null)
        {
            _characterHelper = Constants.Scene.GetHelperInContent<Warroom.CharacterHelper>();
        }

        if (_lightManager == null)
        {
            _lightManager = Constants.Scene.GetHelperInContent<WarroomLightManager>();
        }

        if (_playButtonhelper == null)
        {
            _playButtonhelper = Constants.Scene.GetHelperInContent<WarroomPlayButtonHelper>();
        }
        if (_congratsPanelHelper == null)
        {
            _congratsPanelHelper = Constants.Scene.GetHelperInContent<CongratsPanelHelper>();
        }

        if (ScreenManager.Instance.PlayInNonVR)
        {
            Singleton<PersistentCameraManager>.Instance.VRCameraHelper._cardboard.VRModeEnabled = false;            
        }


        // The congratulations panel takes precedence; when it is shown, the remembered character
        // is not reapplied.
        if (Singleton<GameplayManager>.Instance.ShowBossDefeatedCongratsWindow)
        {
            _congratsPanelHelper.Initialize();
        }
        else if (_currentCharacter != Character.Unknown)
        {
            // bForce is required here because _currentCharacter already equals the argument, and
            // without it ApplySelectedCharacter would skip the interactable setup.
            ApplySelectedCharacter(_currentCharacter, true);
            _playButtonhelper.SelectCharacter(_currentCharacter);
        }

        ScreenManager.Instance.LevelScreenType = ELevelScreenType.WarRoom;
    }

    public static void Deinitialize()
    {
        _environmentHelper = null;
        _levelBeacondsHelper = null;
        _currentLevelInfoController = null;
        // Unlike the other fields this one is dereferenced, so Deinitialize needs Initialize to
        // have set the congratulations helper.
        _congratsPanelHelper.Shutdown();
        _congratsPanelHelper = null;
    }

    public static void SetCurrentLevelInfoController(LevelInfoController levelInfo)
    {
        // The previous level info is hidden only when a different one is chosen; selecting the
        // same one again leaves it shown.
        if ((_currentLevelInfoController != null) && (_currentLevelInfoController != levelInfo))
        {
            _currentLevelInfoController.Hide();
        }
        _currentLevelInfoController = levelInfo;

        // Because the character is stored here, a later ApplySelectedCharacter with the same value
        // does nothing beyond the gameplay call unless bForce is set.
        _currentCharacter = levelInfo.CharacterType;
    }

    public static void ApplySelectedCharacter(Character charType, bool bForce = false)
    {
        // The gameplay character is set on every call, even when the rest of the method is
        // skipped.
        Singleton<GameplayManager>.Instance.SetCurrentCharacter(charType);

        if ((_currentCharacter != charType) || bForce)
        {
            _levelBeacondsHelper.ActivateLevelInteractablesFor(charType);
            // The previous character's selection interactable is closed before the field is
            // overwritten with the new one.
            _characterHelper.CloseSelectionInteractable(_currentCharacter);

            _currentCharacter = charType;
            ScreenManager.Instance.CharacterType = charType;

            _environmentHelper.EnableAllInteractables();
        }
    }

    public static void OnPlayButtonPressed(int levelID, Character charType, Action completion = null)
    {
        Singleton<VRTargetingManager>.Instance.StopInteractibleSearch();
        // The completion runs inside the fade-out callback, before the transition for the level
        // and character pair is triggered.
        Singleton<RiftFade>.Instance.FadeOut(0.6f, 0f, () =>
                {
                    if (completion != null) completion();
                    string transitionName = ScreenManager.Instance.GetTransitionByLevelID(levelID, charType);
                    ScreenManager.Instance.TriggerTransitionWithName(transitionName);
                });
    }

    public static string GetSceneName(int levelID)
    {
        // Uses the remembered character, not one passed in by the caller.
        return ScreenManager.Instance.GetSceneNameByLevelID(levelID, _currentCharacter);
    }

    public static void EnableAllInteractableGroups()
    {
        _environmentHelper.EnableAllInteractables();

        if (TutorialManagerWarRoom.ShouldHideBeacons())
        {
            // Tells the tutorial that the character changed only when it says the beacons should
            // be hidden.
            DalvarenMessage.Dispatch(new DalvarenMessageEvents.TutorialMessages.CharacterChanged());
        }
    }

    public static void SetLightingToIdleState()
    {
        // Stops anything already running on the light manager before the new trigger is fired.
        _lightManager.StopAllCoroutines();
        _lightManager.SetLightingToIdleState();
        Debug.Log("Light to idle " + Time.timeSinceLevelLoad);
    }

    public static void Idle2VideoPlaybackSetup()
    {
        _lightManager.StopAllCoroutines();
        _lightManager.Idle2VideoPlaybackSetup();
        Debug.Log("Light I->Video " + Time.timeSinceLevelLoad);
    }

    public static void VideoPlayback2IdleSetup()
    {
        _lightManager.StopAllCoroutines();
        _lightManager.VideoPlayback2IdleSetup();
        Debug.Log("Light V->Idle " + Time.timeSinceLevelLoad);
    }

    #endregion


    #region Private section

    private static WarroomEnvironmentHelper _environmentHelper = null;
    private static WarroomLevelBeaconsHelper _levelBeacondsHelper;
    private static Warroom.CharacterHelper _characterHelper;
    /// <summary>
    /// Starts as Unknown, which makes Initialize skip the character restore. As a static field it
    /// keeps its value after Deinitialize.
    /// </summary>
    private static Character _currentCharacter = Character.Unknown;
    private static WarroomLightManager _lightManager;
    private static WarroomPlayButtonHelper _playButtonhelper;
    private static CongratsPanelHelper _congratsPanelHelper;

    private static LevelInfoController _currentLevelInfoController;


    public static bool IsCongratsPanelVisible()
    {
        // Returns false before Initialize and after Deinitialize has cleared the helper.
        if (_congratsPanelHelper != null)
        {
            return _congratsPanelHelper.IsPanelVisible;
        }
        else
        {
            return false;
        }
    }

    #endregion

}
