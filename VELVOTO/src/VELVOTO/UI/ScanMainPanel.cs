/*
 * Shows how many of four unlockable items the player holds, a booster count and a row of content
 * buttons, and forwards scan, back and content-type clicks as events. OpenRequest refreshes the
 * counters, while the content buttons are re-initialized both when the base panel raises OnOpened
 * and when Appear is called. Appear and Disappear fire triggers on the inherited animator, and the
 * back button fades in and out through a CanvasGroupTween.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
    public class ScanMainPanel : BasePanel
    {
        [SerializeField]
        private Button _scanButton;

        [SerializeField]
        private Button _backButton;

        [SerializeField]
        private CanvasGroupTween _backButtonCanvasGroupTween;
        
        [SerializeField]
        private Text _unlockedCounterValueText;

        [SerializeField]
        private Text _boosterCountText;

        [SerializeField]
        private GameObject _boosterLock;

        [SerializeField]
        private ExtraContentListItem[] _buttonsArray;
        
        public event Action OnScanningScanClicked;
        public event Action OnScanningBackClicked;
        public event Action<ELockedContentType> OnContentTypeClicked;

        public override void OpenRequest()
        {
            base.OpenRequest();
            SetupPanel();
        }

        /// <summary>
        /// Casts the int straight to ELockedContentType without a range check, so callers must pass
        /// one of that enum's underlying values.
        /// </summary>
        public void OnLockedContentIconClicked_internal(int type)
        {
            ELockedContentType t = (ELockedContentType)type;
            if (OnContentTypeClicked != null)
            {
                OnContentTypeClicked(t);
            }
        }

        public void Appear()
        {
            InitializeButtons();
            _animator.SetTrigger("Appear");
        }

        public void Disappear()
        {
            _animator.SetTrigger("Disappear");
        }

        public void HideBackButton()
        {
            _backButtonCanvasGroupTween.ReverseTween(1.0f);
        }

        public void ShowBackButton()
        {
            _backButtonCanvasGroupTween.StartTween(1.0f);
        }

        private void SetupPanel()
        {
            // Counts one for each of the three named unlock keys whose IsUnlocked result is
            // nonzero and one for owning any booster, giving 0 to 4; e.g. both SECRET keys
            // unlocked plus 2 boosters shows 3/4.
            int count = 0;
            if (LockedContentManager.IsUnlocked("HeroGuy.SECRET") != 0)
            {
                count += 1;
            }
            if (LockedContentManager.IsUnlocked("CharacterBP") != 0)
            {
                count += 1;
            }
            if (LockedContentManager.IsUnlocked("SpaceMan.SECRET") != 0)
            {
                count += 1;
            }


            int boosterCountVal = PlayerProgress.GetBoosterCount();
            if (boosterCountVal > 0)
            {
                count += 1;
            }

            _unlockedCounterValueText.text = count.ToString() + "/4";

            // With zero boosters the lock is shown and the count text hidden; with one or more it
            // is the reverse, and the text is set either way.
            _boosterLock.SetActive(boosterCountVal == 0);
            _boosterCountText.gameObject.SetActive(boosterCountVal > 0);
            _boosterCountText.text = boosterCountVal.ToString();
        }

        private void OnPanelOpened_handler(BasePanel panel)
        {
            InitializeButtons();
        }

        private void InitializeButtons()
        {
            foreach (var entry in _buttonsArray)
            {
                entry.Initialize();
            }
        }

        private void ScanButtonClicked()
        {
            if (OnScanningScanClicked != null)
            {
                OnScanningScanClicked();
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
            if (_scanButton != null)
            {
                _scanButton.onClick.AddListener(ScanButtonClicked);
            }

            if (_backButton != null)
            {
                _backButton.onClick.AddListener(BackButtonClicked);
            }
            
            // Subscribed once in Awake, so every OnOpened raised by the base panel re-initializes
            // the content buttons.
            OnOpened += OnPanelOpened_handler;
        }
    }
}
