/*
 * Runs the settings menu: the settings toggle's isOn state decides whether ProcessSettingsButton
 * shows or hides the SFX and music buttons. Each direction fires an Animator trigger and stores an
 * optional completion callback. Show activates the buttons immediately, while Hide leaves them
 * active until OnHideAnimationFinished_internal deactivates them. That method and
 * OnShowAnimationFinished_internal each run the stored callback and then clear it. The SFX and
 * music handlers save the new flag on ATManager and play a confirm sound when the sound manager
 * singleton exists.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Warroom
{
    public class SettingsMainPanel : MonoBehaviour
    {
        [SerializeField] private Toggle _settingButton;
        [SerializeField] private GameObject _sfxButton;
        [SerializeField] private GameObject _musicButton;
        [SerializeField] private Toggle _sfxToggle;
        [SerializeField] private Toggle _musicToggle;

        [SerializeField] private Animator _animator;

        /// <summary>
        /// True after Awake's SetVisibility(false). Hide sets it before its animation ends, so a
        /// second Hide during that animation returns early.
        /// </summary>
        private bool _bHidden = true;
        private Action _hideCompletion = null;
        private Action _showCompletion = null;

        void Awake()
        {
            // The settings button itself starts active and unchecked, while the sub-buttons start
            // hidden.
            _settingButton.isOn = false;
            _settingButton.gameObject.SetActive(true);
            SetVisibility(false);
        }

        public void Show(Action complete = null)
        {
            _bHidden = false;
            SetVisibility(true);
            _showCompletion = complete;
            _animator.SetTrigger("Show");
        }

        public void Hide(Action complete = null)
        {
            // Returning here also skips the callback, so any complete passed while already hidden
            // is dropped.
            if (_bHidden)
            {
                return;
            }
            _bHidden = true;
            _hideCompletion = complete;
            _animator.SetTrigger("Hide");
        }

        public void Reset()
        {
            _settingButton.isOn = false;
        }

        public void SetVisibility(bool bVisible)
        {
            _sfxButton.SetActive(bVisible);
            _musicButton.SetActive(bVisible);

            // Keeps _bHidden matched to the buttons, so Awake and the end of the hide animation
            // both mark the panel hidden.
            _bHidden = !bVisible;
        }

        public void ProcessSettingsButton()
        {
            if (_settingButton.isOn)
            {
                Show();
            }
            else
            {
                Hide();
            }
        }

        public void ProcessSFXButton(bool newVal)
        {
            // The flag is stored even when no sound manager exists; only the confirm sound depends
            // on the null check.
            ATManager.IsSFXEnabled = newVal;

            var soundManager = TorbeDor.Singleton<ATManager>.Instance;
            if (soundManager != null)
            {
                soundManager.PlaySound(EStandartSounds.ButtonOk);
            }
        }

        public void ProcessMusicButton(bool newVal)
        {
            ATManager.IsMusicEnabled = newVal;

            var soundManager = TorbeDor.Singleton<ATManager>.Instance;
            if (soundManager != null)
            {
                soundManager.PlaySound(EStandartSounds.ButtonOk);
            }
        }

        // Used internally
        public void OnShowAnimationFinished_internal()
        {
            if (_showCompletion != null)
            {
                _showCompletion();
            }
            _showCompletion = null;
        }

        // Used internally
        public void OnHideAnimationFinished_internal()
        {
            SetVisibility(false);
            if (_hideCompletion != null)
            {
                _hideCompletion();
            }
            _hideCompletion = null;
        }
    }
}
