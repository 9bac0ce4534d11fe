/*
 * Drives the game's screen flow through one Animator. Each transition, from game over back to the
 * war room or main menu, is an animator trigger. The VR-mode and character properties copy their
 * values into animator parameters. Level names, transitions and star timings come from a
 * SceneScriptableObject. GameOver halts gameplay systems and caches the scene name so TryAgain can
 * replay the matching transition. GoBack unwinds gameplay or the war room in steps chained by
 * completion callbacks, and GoBackSafe calls it only once the GameManagers object exists.
 */
using System;
using System.Text;
using TorbeDor;
using Screens;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScreenManager : PersistentSingleton<ScreenManager>
{
    private bool _bPlayInNonVR;

    [SerializeField]
    private Animator _animator;
    [SerializeField]
    private SceneScriptableObject _sceneInfo;
    private string _gameOverCachedLevelName;
    private Character _charType;

    [HideInInspector]
    public BaseScreen CurrentScreen;

    [HideInInspector]
    public FailureReason GameplayFailureReason;

    [HideInInspector]
    public ELevelScreenType LevelScreenType;

    //***//***HACK Normall this option does not exist on SharpVR or Plugin, we have our own,
    //if necesarry switch off so func works on both
    public bool PlayInNonVR
    {
        get { return _bPlayInNonVR; }
        // The animator parameter is the inverse: setting PlayInNonVR true sets PlayInVR false.
        set { _bPlayInNonVR = value; _animator.SetBool("PlayInVR", !value); }
    }

    public void TriggerTransitionWithName(string name)
    {
        // The name must match a trigger parameter on the animator.
        _animator.SetTrigger(name);
    }

    public Character CharacterType
    {
        get { return _charType; }
        // The animator receives the integer value of the character.
        set { _charType = value; _animator.SetInteger("CharacterType", (int)value); }
    }

    public string GetNextLevelName()
    {
        // Null unless the current screen is a gameplay screen.
        DefaultGameplayScreen currentDefaultGameplayScreen = CurrentScreen as DefaultGameplayScreen;
        if (currentDefaultGameplayScreen != null)
        {
            return currentDefaultGameplayScreen.NextLevelName;
        }
        else
        {
            return null;
        }
    }

    public string GetPrettyNextLevelName(Character charType)
    {
        DefaultGameplayScreen currentDefaultGameplayScreen = CurrentScreen as DefaultGameplayScreen;
        if (currentDefaultGameplayScreen != null)
        {
            return _sceneInfo.GetPrettyLevelNameByLevelName(currentDefaultGameplayScreen.NextLevelName, charType);
        }
        else
        {
            return null;
        }
    }

    public void GameOver(FailureReason reason)
    {
        InGameUIManager.Instance.ResetSuperMeter();
        GameplayManager.MainGameTimer.StopTimer();
        PlayerController.Instance.SetSuperPowerButtonTracking(false);
        Singleton<PersistentCameraManager>.Instance.ReleaseCamera();
        GameplayFailureReason = reason;
        // Cached for TryAgain, which maps this name back to the level's transition.
        _gameOverCachedLevelName = SceneManager.GetActiveScene().name;
        Singleton<VRTargetingManager>.Instance.StopInteractibleSearch();
        _animator.SetTrigger("GameOver");
    }

    public void TryAgain()
    {
        string transitionName = _sceneInfo.GetTransitionByLevelName(_gameOverCachedLevelName);
        _animator.SetTrigger(transitionName);
    }

    public void ReturnToWarRoom()
    {
        _animator.SetTrigger("WarRoom");
    }

    public TimingData GetTimingData()
    {
        return _sceneInfo.GetTimingDataBylevelName(Application.loadedLevelName);
    }

    public int GetStarCountForTiming(string levelName, Character charType, float levelTime)
    {
        int starCount = 0;
        TimingData timings = _sceneInfo.GetTimingDataByLevelName(levelName, charType);
        if (timings != null)
        {
            // Strict less-than checks run from best to worst. Example with thresholds 60, 90 and
            // 120: 75 gives 2, exactly 60 gives 2, and 120 or more gives 0. Missing timing data
            // also gives 0.
            if (levelTime < timings.ThreeStarTiming)
            {
                starCount = 3;
            }
            else if (levelTime < timings.TwoStarTiming)
            {
                starCount = 2;
            }
            else if (levelTime < timings.OneStarTiming)
            {
                starCount = 1;
            }
        }
        return starCount;
    }

    public string GetTransitionByLevelID(int levelID, Character charType)
    {
        return _sceneInfo.GetTransitionByLevelID(levelID, charType);
    }

    public string GetSceneNameByLevelID(int levelID, Character charType)
    {
        return _sceneInfo.GetSceneNameByLevelID(levelID, charType);
    }

    /// <summary>
    /// Builds "&lt;character&gt;.&lt;scene name&gt;" from the character's ToString and the level's
    /// scene name.
    /// </summary>
    public string GetLongSceneNameByLevelID(int levelID, Character charType)
    {
        string charTypeStr = charType.ToString();
        string sceneNameStr = GetSceneNameByLevelID(levelID, charType);
        string levelName = null;
        StringBuilder builder = new StringBuilder();
        builder.Append(charTypeStr);
        builder.Append(".");
        builder.Append(sceneNameStr);
        levelName = builder.ToString();
        return levelName;
    }

    //***//***HACK Method for backing out of game scenes (turning HUD off and turning toneMap off)
    public void GoBack()
    {
        // Back requests during a level load are ignored, so no second transition starts mid-load.
        if (Application.isLoadingLevel)
        {
            return;
        }

        if (LevelScreenType == ELevelScreenType.Gameplay)
        {
            // The whole gameplay reset runs in the warp's completion callback, after the
            // slow-motion effect ends.
            TimeController.Instance.StartTimeWarp(TimeController.Instance.sloMoFactorCurve, -1.0f, 2.0f, null, delegate
            {
                //Reset gameplay-specific systems
                Singleton<VRTargetingManager>.Instance.StopAllInput();
                Singleton<TonemappingManager>.Instance.Shutdown();
                InGameUIManager.Instance.ShowStunEffectOnHUD(false);
                InGameUIManager.Instance.ResetSuperMeter();
                InGameUIManager.Instance.DestroyGameplayUI();

                InGameUIManager.Instance.VictoryPanelVisible = false;
                Singleton<RiftFade>.Instance.Reset();

                Singleton<GameplayManager>.Instance.StopAllGameplayTimers();
                Singleton<GameplayManager>.Instance.ConsumeSuperMeter();
                PlayerController.Instance.StopGameplay();
                PlayerController.Instance.SetSuperPowerButtonTracking(false);

                // The WarRoom trigger fires only after the fade completes.
                Singleton<RiftFade>.Instance.FadeOut(0.2f, 0.0f, delegate
                {
                    _animator.SetTrigger("WarRoom");
                });
            });
        }
        else if (LevelScreenType == ELevelScreenType.WarRoom)
        {
            Singleton<RiftFade>.Instance.FadeOut(0.2f, 0.0f, delegate
            {
                // The VR camera rig is removed before the main menu loads.
                Singleton<PersistentCameraManager>.Instance.DeleteVRCameraRig();

                _animator.SetTrigger("MainMenu");
                PersistentSingleton<Utilities>.Instance.LoadMenuLevelAsync("MainMenu", delegate
                {
                    // Runs once the async load finishes: portrait orientation, removal of the
                    // persistent camera, then unloading unused assets and a forced garbage
                    // collection.
                    Screen.orientation = ScreenOrientation.Portrait;
                    GameObject persistentCamera = GameObject.FindWithTag("PersistentCamera");
                    if (persistentCamera != null)
                    {
                        Destroy(persistentCamera);
                    }

                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();
                });
            });
        }
    }

    public static void GoBackSafe()
    {
        // Looks for the object LevelInitializer tags as GameManagers; before that object exists,
        // this call does nothing.
        GameObject screenManager = GameObject.FindGameObjectWithTag("GameManagers");
        if (screenManager != null)
        {
            ScreenManager.Instance.GoBack();
        }
    }
}
