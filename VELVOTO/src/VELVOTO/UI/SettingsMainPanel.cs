/*
 * Forwards two toggles and four buttons as events, with each toggle passing its new on/off value.
 * GoingForHelp decides which animator triggers the base panel uses: when it is true, show and hide
 * use Appear and Disappear, the same triggers the public methods fire; otherwise they use the base
 * panel's own triggers. Awake resets the flag and wires every assigned control.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

using TorbeDor.UISystem;

namespace VELVOTO.UI
{
	public class SettingsMainPanel : BasePanel 
	{
        /// <summary>
        /// Read whenever ShowTrigger or HideTrigger is queried, so a change affects any later show
        /// or hide that reads those properties.
        /// </summary>
        [HideInInspector]
        public bool GoingForHelp = false;

		[SerializeField]
        private Toggle _sFXToggle;

        [SerializeField]
        private Toggle _musicToggle;

        [SerializeField]
        private Button _legalButton;

        [SerializeField]
        private Button _creditsButton;

        [SerializeField]
        private Button _helpButton;

        [SerializeField]
        private Button _backButton;

        public event Action<bool> OnSettingsSFXClicked;
        public event Action<bool> OnSettingsMusicClicked;
        public event Action OnSettingsLegalClicked;
        public event Action OnSettingsCreditsClicked;
        public event Action OnSettingsHelpClicked;
        public event Action OnSettingsBackClicked;

        public override string ShowTrigger
        {
            get
            {
                // E.g. with GoingForHelp true this returns "Appear"; with false it defers to the
                // base panel's value.
                return GoingForHelp ? "Appear" : base.ShowTrigger;
            }
        }

        public override string HideTrigger
        {
            get
            {
                return GoingForHelp ? "Disappear" : base.HideTrigger;
            }
        }

        /// <summary>
        /// Only sets the trigger on the animator, without going through the base panel's open or
        /// close requests.
        /// </summary>
        public void Appear()
        {
            _animator.SetTrigger("Appear");
        }

        public void Disappear()
        {
            _animator.SetTrigger("Disappear");
        }

        /// <summary>
        /// Receives the toggle's new isOn value from onValueChanged, which also fires when isOn is
        /// changed from code, not only from a tap.
        /// </summary>
        private void SFXButtonClicked(bool val)
        {
            if (OnSettingsSFXClicked != null)
            {
                OnSettingsSFXClicked(val);
            }
        }

        private void MusicButtonClicked(bool val)
        {
            if (OnSettingsMusicClicked != null)
            {
                OnSettingsMusicClicked(val);
            }
        }

        private void LegalButtonClicked()
        {
            if (OnSettingsLegalClicked != null)
            {
                OnSettingsLegalClicked();
            }
        }

        private void CreditsButtonClicked()
        {
            if (OnSettingsCreditsClicked != null)
            {
                OnSettingsCreditsClicked();
            }  
        }

        private void HelpButtonClicked()
        {
            if (OnSettingsHelpClicked != null)
            {
                OnSettingsHelpClicked();
            }
        }

        private void BackButtonClicked()
        {
            if (OnSettingsBackClicked != null)
            {
                OnSettingsBackClicked();
            }
            
        }

		private void Awake()
		{
            // Reset here so every instance starts with the base panel's normal show and hide
            // triggers.
            GoingForHelp = false;

            if (_sFXToggle != null)
            {
                _sFXToggle.onValueChanged.AddListener(SFXButtonClicked);
            }
            if (_musicToggle != null)
            {
                _musicToggle.onValueChanged.AddListener(MusicButtonClicked);
            }
            if (_legalButton != null)
            {
                _legalButton.onClick.AddListener(LegalButtonClicked);
            }
            if (_creditsButton != null)
            {
                _creditsButton.onClick.AddListener(CreditsButtonClicked);
            }
            if (_helpButton != null)
            {
                _helpButton.onClick.AddListener(HelpButtonClicked);
            }
            if (_backButton != null)
            {
                _backButton.onClick.AddListener(BackButtonClicked);
            }
		}
	}
}
