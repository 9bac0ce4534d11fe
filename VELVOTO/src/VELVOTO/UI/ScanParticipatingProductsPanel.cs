/*
 * Holds only a back button: Awake wires it, if assigned, to raise OnScanningBackClicked, and the
 * empty enable and disable hooks add no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
    public class ScanParticipatingProductsPanel : BasePanel
    {
        [SerializeField]
        private Button _backButton;

        public event Action OnScanningBackClicked;

        private void BackButtonClicked()
        {
            if (OnScanningBackClicked != null)
            {
                OnScanningBackClicked();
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
