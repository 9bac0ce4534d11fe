/*
 * Holds only a back button: Awake wires it, when assigned, to raise OnUsingVRViewerBackClicked,
 * and with empty enable and disable hooks the panel keeps no state of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
    public class UsingVRViewerPanel : BasePanel
    {
        [SerializeField]
        private Button _backButton;

        public event Action OnUsingVRViewerBackClicked;

        private void BackButtonClicked()
        {
            if (OnUsingVRViewerBackClicked != null)
            {
                OnUsingVRViewerBackClicked();
            }
        }

        private void Awake()
        {
            if (_backButton != null)
            {
                _backButton.onClick.AddListener(BackButtonClicked);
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
