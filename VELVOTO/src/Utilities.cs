/*
 * Switches scenes and runs callbacks once the target scene is up. LoadLevelAsync and
 * LoadMenuLevelAsync set the screen orientation, release the persistent camera when one is tagged,
 * record the target and queue the handler. They then load an intermediate loading scene, after
 * which OnLevelWasLoaded drives ContinueLevelLoading on to the target.
 * LoadlevelWithoutLoadingScreen loads the target directly and fires the handlers when it arrives.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System;
using TorbeDor;

public class Utilities : PersistentSingleton<Utilities> {

    private bool _isShowingLoadingScreen = true;
    private bool isSwitchingLevels = false;
    private string loadingLevel;

    private Action OnLevelLoaded;

    public void LoadLevelAsync(string levelName, Action OnLevelLoadedHandler = null)
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        _isShowingLoadingScreen = true;
        var cam = GameObject.FindGameObjectWithTag("PersistentCamera");
        if (cam != null)
        {
            PersistentCameraManager.Instance.ReleaseCamera();
        }
        isSwitchingLevels = true;
        loadingLevel = levelName;
        if (OnLevelLoadedHandler != null)
        {
            // Handlers accumulate, so every handler passed before the target arrives fires once,
            // and then the list is cleared.
            OnLevelLoaded += OnLevelLoadedHandler;
        }
        SceneManager.LoadSceneAsync("LoadingScene");
    }

    public void LoadMenuLevelAsync(string levelName, Action OnLevelLoadedHandler = null)
    {
        Screen.orientation = ScreenOrientation.Portrait;
        _isShowingLoadingScreen = true;
        var cam = GameObject.FindGameObjectWithTag("PersistentCamera");
        if (cam != null)
        {
            VRTargetingManager.Instance.StopAllInput();
            PersistentCameraManager.Instance.ReleaseCamera();
        }
        
        isSwitchingLevels = true;
        loadingLevel = levelName;
        if (OnLevelLoadedHandler != null)
        {
            OnLevelLoaded += OnLevelLoadedHandler;
        }
        SceneManager.LoadSceneAsync("LoadingMenuScene");
    }
    

    public void LoadlevelWithoutLoadingScreen(string levelName, Action OnLevelLoadedHandler = null)
    {
        _isShowingLoadingScreen = false;
        var cam = GameObject.FindGameObjectWithTag("PersistentCamera");
        if (cam != null)
        {
            PersistentCameraManager.Instance.ReleaseCamera();
        }
        isSwitchingLevels = true;
        loadingLevel = levelName;
        if (OnLevelLoadedHandler != null)
        {
            OnLevelLoaded += OnLevelLoadedHandler;
        }
        SceneManager.LoadSceneAsync(levelName);
    }
    

    new void OnLevelWasLoaded(int level)
    {
        if (_isShowingLoadingScreen)
        {
            // This runs twice per switch: once when the loading scene arrives and once when the
            // target scene does.
            StartCoroutine(ContinueLevelLoading());
        }
        else
        {
            if (OnLevelLoaded != null)
            {
                OnLevelLoaded.Invoke();
            }
            this.OnLevelLoaded = null;
            loadingLevel = string.Empty;
        }
    }


    IEnumerator ContinueLevelLoading()
    {
        yield return new WaitForSeconds(0.5f);
        if (isSwitchingLevels)
        {
            // Clearing the flag first makes the second pass, after the target loads, skip loading
            // it again.
            isSwitchingLevels = false;
            SceneManager.LoadSceneAsync(loadingLevel);

        }

        // On the first pass the target is still loading and the loading scene is still active, so
        // the handlers wait. On the second pass the names match and they fire.
        if (SceneManager.GetActiveScene().name == loadingLevel)
        {
            if (OnLevelLoaded != null)
            {
                OnLevelLoaded.Invoke();
            }
            this.OnLevelLoaded = null;
            loadingLevel = string.Empty;
        }
        
    }	
}
