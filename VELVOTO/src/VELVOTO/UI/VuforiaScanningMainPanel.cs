/*
 * Loads the "VuforiaScene" additively while the panel is open and unloads it on close, switching
 * which of two loading indicators is shown. OpenRequest shows the scanning indicator and starts
 * the load, and once the load reports done the canvas tween is reversed. CloseRequest shows the
 * main-menu indicator, plays the tween forward, and holds back the base close until the scene has
 * been unloaded.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
    public class VuforiaScanningMainPanel : BasePanel
    {
        [SerializeField]
        private GameObject _scanMiddle;

        [SerializeField]
        private GameObject _loadMainMenu;

        [SerializeField]
        private GameObject _loadScanning;

        [SerializeField]
        private Button _backButton;

        [SerializeField]
        private CanvasGroupTween _canvasTween;

        /// <summary>
        /// Null until the first load starts; the unloading routine treats null as nothing to wait
        /// for.
        /// </summary>
        private AsyncOperation _levelLoading;

        public event Action OnVuforiaScaningMainBackClicked;

        public override void OpenRequest()
        {
            _scanMiddle.SetActive(true);
            _loadScanning.SetActive(true);
            _loadMainMenu.SetActive(false);

            base.OpenRequest();

            StartCoroutine(LevelLoadingRoutine());
        }

        public override void CloseRequest()
        {
            _scanMiddle.SetActive(true);
            _loadMainMenu.SetActive(true);
            _loadScanning.SetActive(false);

            _canvasTween.StartTween(1.0f);         

            // A load not yet started is dropped; one under way is awaited before the unload.
            StopAllCoroutines();
            StartCoroutine(LevelUnloadingRoutine());
        }

        private IEnumerator LevelLoadingRoutine()
        {
            // Waits 0.4 s before starting the load and 0.5 s after, then polls isDone every 0.4 s.
            yield return new WaitForSeconds(0.4f);

            _levelLoading = SceneManager.LoadSceneAsync("VuforiaScene", LoadSceneMode.Additive);

            yield return new WaitForSeconds(0.5f);

            while (!_levelLoading.isDone)
            {
                yield return new WaitForSeconds(0.4f);
            }

            _canvasTween.ReverseTween(1.0f);

            yield break;  
        }

        private IEnumerator LevelUnloadingRoutine()
        {
            yield return new WaitForSeconds(0.4f);

            while (_levelLoading != null && !_levelLoading.isDone)
            {
                yield return null;
            }

            SceneManager.UnloadScene("VuforiaScene");

            yield return new WaitForSeconds(0.4f);

            // The base close runs only here, at least 0.8 s after CloseRequest, once the unload
            // call and a further 0.4 s wait are done.
            base.CloseRequest();

            yield break;
        }

        private void BackButtonClicked()
        {
            if (OnVuforiaScaningMainBackClicked != null)
            {
                OnVuforiaScaningMainBackClicked();
            }       
        }
    
        private void Awake()
        {
            if (_backButton != null)
            {
                _backButton.onClick.AddListener(BackButtonClicked);
            }           
        }
    }
}
