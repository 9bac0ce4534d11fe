/*
 * Forwards five menu button clicks as events and shows the application's bundle version. The first
 * OpenRequest fires the animator's Intro trigger and later ones fire Activate, tracked by
 * bWasIntroPlayed. ConfirmIntroOpening raises OnIntroAnimationFinished and then calls the base
 * ConfirmOpening.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TorbeDor;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
    public class TitlePanel : BasePanel
    {
        [SerializeField]
        private Button _playButton;

        [SerializeField]
        private Button _scanButton;

        [SerializeField]
        private Button _galleryButton;

        [SerializeField]
        private Button _settingsButton;

        [SerializeField]
        private Button _facebookButton;

        [SerializeField]
        private Text _version;

        /// <summary>
        /// Kept per instance and not saved, so a new instance of the panel plays the intro again on
        /// its first open.
        /// </summary>
        private bool bWasIntroPlayed = false;

        public event Action OnIntroAnimationFinished;
        
        public event Action OnPlayClicked;
        public event Action OnScanClicked;
        public event Action OnGalleryClicked;
        public event Action OnSettingsClicked;
        public event Action OnFacebookClicked;

        private void PlayButtonClicked()
        {
            if (OnPlayClicked != null)
            {
                OnPlayClicked();
            }
        }

        private void ScanButtonClicked()
        {
            if (OnScanClicked != null)
            {
                OnScanClicked();
            }
        }

        private void GalleryButtonClicked()
        {
            if (OnGalleryClicked != null)
            {
                OnGalleryClicked();
            }
        }

        private void SettingsButtonClicked()
        {
            if (OnSettingsClicked != null)
            {
                OnSettingsClicked();
            }
        }

        private void FacebookButtonClicked()
        {
            if (OnFacebookClicked != null)
            {
                OnFacebookClicked();
            }
        }

        private void Awake()
        {
            if (_playButton != null)
            {
                _playButton.onClick.AddListener(PlayButtonClicked);
            }
            if (_scanButton != null)
            {
                _scanButton.onClick.AddListener(ScanButtonClicked);
            }
            if (_galleryButton != null)
            {
                _galleryButton.onClick.AddListener(GalleryButtonClicked);
            }
            if (_settingsButton != null)
            {
                _settingsButton.onClick.AddListener(SettingsButtonClicked);
            }
            if (_facebookButton != null)
            {
                _facebookButton.onClick.AddListener(FacebookButtonClicked);
            }

            // Must be assigned in the Inspector, because it is used without the null check the
            // buttons get.
            _version.text = "Version: " + BuilderInfo.ApplicationData.BundleVersion;
        }

        public override void OpenRequest()
        {
            base.OpenRequest();

            // Without an animator no trigger fires and bWasIntroPlayed stays false, so a later
            // open with an animator would still play the intro.
            if (_animator != null)
            {
                if (!bWasIntroPlayed)
                {
                    bWasIntroPlayed = true;
                    _animator.SetTrigger("Intro");
                }
                else
                {
                    _animator.SetTrigger("Activate");
                }
            }
        }

        /// <summary>
        /// The event is raised before ConfirmOpening is called.
        /// </summary>
        public void ConfirmIntroOpening()
        {
            if (OnIntroAnimationFinished != null)
            {
                OnIntroAnimationFinished();
            }

            ConfirmOpening();
        }
    }
}
