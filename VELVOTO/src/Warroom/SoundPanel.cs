/*
 * Shows or hides a sound submenu based on its sound toggle. SetVisibility switches the panel
 * object and both sub-toggles together. Hide also unchecks all three toggles, and the SFX and
 * music handlers only log a warning.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Warroom
{
    public class SoundPanel : MonoBehaviour
    {
        [SerializeField] private Toggle _soundButton;
        [SerializeField] private Toggle _sfxButton;
        [SerializeField] private Toggle _musicButton;

        public void Hide()
        {
            SetVisibility(false);
            // Unchecking these after hiding means the submenu reopens with all three toggles off.
            _sfxButton.isOn = false;
            _musicButton.isOn = false;
            _soundButton.isOn = false;
        }

        public void SetVisibility(bool bVisible)
        {
            gameObject.SetActive(bVisible);
            _sfxButton.gameObject.SetActive(bVisible);
            _musicButton.gameObject.SetActive(bVisible);
        }

        public void ProcessSoundButton()
        {
            SetVisibility(_soundButton.isOn);
        }

        public void OnSFXButton()
        {
            Debug.LogWarning("SFX Button");
        }

        public void OnMusicButton()
        {
            Debug.LogWarning("Music Button");
        }
    }
}
