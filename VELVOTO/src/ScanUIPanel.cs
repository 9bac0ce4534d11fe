/*
 * While shown, loads the scene "VuforiaScene" additively, and unloads it when hidden. Show sets
 * the three indicator objects to the scanning state, starts the load and checks it every 0.4 s
 * until it is done, then hides the middle indicator. Back is reported only after the load has
 * finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class ScanUIPanel : DefaultPanel
{
    [SerializeField]
    private GameObject _scanMiddle;
    [SerializeField]
    private GameObject _loadMainMenu;
    [SerializeField]
    private GameObject _loadScanning;

    /// <summary>
    /// Null until the first Show, so Back is ignored before then.
    /// </summary>
    private AsyncOperation _levelLoading;

    public enum ButtonType
    {
        None,
        Back
    }

    public void OnBackButton()
    {
        //wait until loading is done, so that we know scan can safely start.
        if (_levelLoading != null && _levelLoading.isDone)
        {
            OnPanelButtonClicked((int)ButtonType.Back);
        }
    }

    public override void Show()
    {
        _scanMiddle.SetActive(true);
        _loadScanning.SetActive(true);
        _loadMainMenu.SetActive(false);

        base.Show();

        // The load starts after base.Show has unlocked the buttons, so the isDone check in
        // OnBackButton is what holds Back during loading.
        _levelLoading = SceneManager.LoadSceneAsync("VuforiaScene", LoadSceneMode.Additive);

        StartCoroutine(LevelLoadingRoutine());

    }

    IEnumerator LevelLoadingRoutine()
    {
        while (!_levelLoading.isDone)
        {
            // Because of the 0.4 s wait between checks, the middle indicator can stay up to 0.4 s
            // after the load completes.
            yield return new WaitForSeconds(.4f);
        }
        _scanMiddle.SetActive(false);
    }

    /// <summary>
    /// Switches the indicators to the main-menu loading state and unloads the scene, then
    /// deactivates the panel, which also stops a load-polling coroutine that is still running.
    /// </summary>
    public override void Hide()
    {
        _scanMiddle.SetActive(true);
        _loadMainMenu.SetActive(true);
        _loadScanning.SetActive(false);
        SceneManager.UnloadScene("VuforiaScene");
        base.Hide();
    }

    IEnumerator HideRoutine()
    {
        yield return null;

        SceneManager.UnloadScene("VuforiaScene");

        base.Hide();
    }
}
