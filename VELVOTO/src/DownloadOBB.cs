/*
 * On Android, waits for the app's main expansion (OBB) file and then loads defaultScene. OnGUI
 * polls on every GUI event. Once the expansion path is known, an existing main OBB starts
 * LoadLevel, and a missing one starts a single download through BeginDownload. LoadLevel checks
 * for the main OBB every half second. It then loads it through WWW from a file URI and opens
 * defaultScene on success.
 */
using System.Collections;
using Screens;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DownloadOBB : MonoBehaviour
{
    [SerializeField] private string defaultScene = "MainMenu";
    string _mainPath;
    string _patchPath;
    string _expPath;
    /// <summary>
    /// These flags ensure a single download request and a single LoadLevel routine across repeated
    /// OnGUI calls.
    /// </summary>
    bool _startedFetching = false;
    bool _loadingInProgress = false;

    private void OnGUI()
    {
        if(!GooglePlayDownloader.RunningOnAndroid())
            return;
        
		_expPath = GooglePlayDownloader.GetExpansionFilePath();

        // With no expansion path yet, OnGUI returns and tries again on the next GUI event.
        if (_expPath == null) 
            return;

        _mainPath = GooglePlayDownloader.GetMainOBBPath(_expPath);
        _patchPath = GooglePlayDownloader.GetPatchOBBPath(_expPath);

        if(_mainPath != null && !_loadingInProgress)
        {
            _loadingInProgress = true;
            StartCoroutine(LoadLevel());
        }
        else if(!_startedFetching && _mainPath == null)
        {
            _startedFetching = true;
            BeginDownload();
        }
    }

    private void BeginDownload()
    {
        GooglePlayDownloader.FetchOBB();
        // The same polling coroutine waits for the download to finish before it loads the scene;
        // it counts as the loading, so OnGUI starts no second one once the file is there.
        _loadingInProgress = true;
        StartCoroutine(LoadLevel());
    }

    protected IEnumerator LoadLevel()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);

            string mainPath = GooglePlayDownloader.GetMainOBBPath(_expPath);

            if (mainPath != null)
            {
                string uri = "file://" + mainPath;
                // LoadFromCacheOrDownload treats the file as an AssetBundle and caches it under
                // version 0.
                WWW www = WWW.LoadFromCacheOrDownload(uri, 0);
                yield return www;

                if (www.error != null)
                {
                    Debug.Log(www.error);
                }
                else
                {
                    SceneManager.LoadScene(defaultScene);
                }
                // Stops after one attempt, so an error is only logged and neither retried nor
                // followed by a scene load.
                break;
            }
        }
    }
}
