/*
 * Forwards the rate and later button clicks as events, and decides on each launch whether to show
 * itself. OnAppLaunch counts the stored launch counter down, then shows the popup only if the user
 * has not rated, the launch-count condition holds, and at least one of four listed levels has a
 * recorded timing above zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
    public class RateAppPopup : BasePanel
    {
        [SerializeField]
        private Button _rateButton;

        [SerializeField]
        private Button _laterButton;

        public event Action OnRateAppClicked;
        public event Action OnLaterClicked;

        private void RateButtonClicked()
        {
            if (OnRateAppClicked != null)
            {
                OnRateAppClicked();
            }
            
        }

        private void LaterButtonClicked()
        {
            if (OnLaterClicked != null)
            {
                OnLaterClicked();
            }
            
        }

        private void Awake()
        {
            if (_rateButton != null)
            {
                _rateButton.onClick.AddListener(RateButtonClicked);
            }
            if (_laterButton != null)
            {
                _laterButton.onClick.AddListener(LaterButtonClicked);
            }
        }

        public void OnAppLaunch()
        {
            // This decrement runs on every call, before any of the checks below, whether or not
            // the popup is shown.
            PlayerProgress.AppRatingData.DecrementLaunchesUntilRating();

            if (!PlayerProgress.AppRatingData.HasUserRatedApp && PlayerProgress.AppRatingData.LaunchCountCondition)
            {
                string[] lvls = { "HeroGuy.HeroGuy_Level_01", "SpaceMan.SpaceMan_Level_01", "Cougar.HeroGuy_Level_01", "Cougar.SpaceMan_Level_01" };
                float time = 0f;

                int index = 0;
                // Stops at the first level whose timing is above zero; e.g. if only the third
                // entry has a timing, indices 0 and 1 give zero or less and the loop ends after
                // index 2.
                while (time <= 0f && index < lvls.Length)
                {
                    time = PlayerProgress.GetLevelTiming(lvls[index]);
                    ++index;
                }

                if (time > 0f)
                {
                    Show();
                }
            }
        }
    }
}
