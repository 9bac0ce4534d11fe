/*
 * Shows a single-button notice whose OK button, when assigned, raises OnSavedPromptConfirmed; the
 * panel does not hide itself or react to the click in any other way.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
    public class SavedPromptPanel : BasePanel
    {
        [SerializeField]
        private Button _oKButton;

        public event Action OnSavedPromptConfirmed;

        private void OKButtonClicked()
        {
            if (OnSavedPromptConfirmed != null)
            {
                OnSavedPromptConfirmed();
            }
        }

        private void Awake()
        {
            if (_oKButton != null)
            {
                _oKButton.onClick.AddListener(OKButtonClicked);
            }
        }

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
        }
    }
}
