/*
 * Offers two character buttons whose clicks are raised as OnHeroGuyClicked and OnSpaceManClicked.
 * SetButtonInteractivity dims and blocks either button through its image rather than through the
 * Button component.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
    public class SecretLevelUnlockPanel : BasePanel
    {
        [SerializeField]
        private Button _heroGuyButton;

        [SerializeField]
        private Button _spaceManButton;

        [SerializeField]
        private Image _hgButtonImage;

        [SerializeField]
        private Image _smButtonImage;

        [SerializeField]
        private Color _inactiveColor;

        public event Action OnHeroGuyClicked;
        public event Action OnSpaceManClicked;


        /// <summary>
        /// A true argument turns that button off: its image takes _inactiveColor and stops
        /// receiving pointer raycasts, while false restores white and raycasts. E.g. (true, false)
        /// dims the first button and leaves the second usable.
        /// </summary>
        public void SetButtonInteractivity(bool hg, bool sm)
        {
            bool hgActive = !hg;
            bool smActive = !sm;

            _hgButtonImage.color = hgActive ? Color.white : _inactiveColor;
            _smButtonImage.color = smActive ? Color.white : _inactiveColor;

            _hgButtonImage.raycastTarget = hgActive ? true : false;
            _smButtonImage.raycastTarget = smActive ? true : false;
        }

        private void HeroGuyButtonClicked()
        {
            if (OnHeroGuyClicked != null)
            {
                OnHeroGuyClicked();
            }
        }

        private void SpaceManButtonClicked()
        {
            if (OnSpaceManClicked != null)
            {
                OnSpaceManClicked();
            }
        }

        private void Awake()
        {
            if (_heroGuyButton != null)
            {
                _heroGuyButton.onClick.AddListener(HeroGuyButtonClicked);
            }

            if (_spaceManButton != null)
            {
                _spaceManButton.onClick.AddListener(SpaceManButtonClicked);
            }
        }
    }
}
