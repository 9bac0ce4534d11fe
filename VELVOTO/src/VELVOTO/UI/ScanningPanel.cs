/*
 * Forwards clicks from next and back buttons and does nothing else: Awake wires each assigned
 * button to raise OnScanningNextClicked or OnScanningBackClicked, and an unassigned button is
 * skipped without error. Both events are null-checked, so a click with no subscribers is ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
    public class ScanningPanel : BasePanel
    {
        [SerializeField]
        private Button _nextButton;

        [SerializeField]
        private Button _backButton;

        public event Action OnScanningNextClicked;
        public event Action OnScanningBackClicked;

        private void NextButtonClicked()
        {
            if (OnScanningNextClicked != null)
            {
                OnScanningNextClicked();
            }
        }

        private void BackButtonClicked()
        {
            if (OnScanningBackClicked != null)
            {
                OnScanningBackClicked();
            }
        }
              
        private void Awake()
        {
            if (_nextButton != null)
            {
                _nextButton.onClick.AddListener(NextButtonClicked);
            }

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
