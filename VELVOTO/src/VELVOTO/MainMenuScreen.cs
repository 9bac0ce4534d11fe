using UnityEngine;
using VELVOTO.UI;
using TorbeDor;
using TorbeDor.UISystem;

namespace VELVOTO
{
    using VELVOTO.UI;
    public class MainMenuScreen : BaseScreen
    {
        private TitlePanel _title;
        private GameplayModeChoicePanel _gameplayModeChoice;
        private HealthAndSafetyWarningPanel _healthAndSafetyWarning;
        private VRViewerInstructionalVideoPanel _vRViewerInstructionalVideo;
        private NonVRModePopupPanel _nonVRModePopup;
        private RateAppPopup _rateAppPopup;
        private LoadingScreenPanel _loadingScreenPanel;

        private string _iTunesAppId = "YOUR_ITUNES_APP_ID";

        protected override void OnBecomeActive()
        {
            base.OnBecomeActive();
        }

        protected override void OnBecomeInactive()
        {
            base.OnBecomeInactive();
        }

        protected override void OnBecomeIntro()
        {
            base.OnBecomeIntro();
            Screen.orientation = ScreenOrientation.Portrait;
        }

        protected override void OnBecomeOutro()
        {
            base.OnBecomeOutro();
        }

        public override void Init()
        {
            base.Init();

            _title = this.GetPanel<TitlePanel>();
            _gameplayModeChoice = this.GetPanel<GameplayModeChoicePanel>();
            _healthAndSafetyWarning = this.GetPanel<HealthAndSafetyWarningPanel>();
            _vRViewerInstructionalVideo = this.GetPanel<VRViewerInstructionalVideoPanel>();
            _rateAppPopup = this.GetPanel<RateAppPopup>();
            _nonVRModePopup = this.GetPanel<NonVRModePopupPanel>();
            _loadingScreenPanel = this.GetPanel<LoadingScreenPanel>();

            _title.OnPlayClicked += OnPlayClicked_handler;
            _title.OnScanClicked += OnScanClicked_handler;
            _title.OnGalleryClicked += OnGalleryClicked_handler;
            _title.OnSettingsClicked += OnSettingsClicked_handler;
            _title.OnFacebookClicked += OnFacebookClicked_handler;
            _title.OnIntroAnimationFinished += OnIntroAnimationFinished_handler;
            _gameplayModeChoice.OnVRClicked += OnVRClicked_handler;
            _gameplayModeChoice.OnNonVRClicked += OnNonVRClicked_handler;
            _gameplayModeChoice.OnBackClicked += OnBackClicked_handler;
            _healthAndSafetyWarning.OnContinueClicked += OnContinueClicked_handler;
            _vRViewerInstructionalVideo.OnInstructionFinished += OnInstructionFinished_handler;

            _nonVRModePopup.OnYesClicked += OnContinueNonVRPopupYesClicked_handler;
            _nonVRModePopup.OnNoClicked += OnContinueNonVRPopupNoClicked_handler;

            _rateAppPopup.OnRateAppClicked += OnRateAppClicked_handler;
            _rateAppPopup.OnLaterClicked += OnLaterClicked_handler;
        }

        private void OnPlayClicked_handler()
        {
            _gameplayModeChoice.Show();
            _title.Hide();
        }

        private void OnScanClicked_handler()
        {
            RaiseTrigger("scanning");
        }

        private void OnGalleryClicked_handler()
        {
            RaiseTrigger("gallery");
        }

        private void OnSettingsClicked_handler()
        {
            RaiseTrigger("settings");
        }

        private void OnFacebookClicked_handler()
        {
            RaiseTrigger("facebook");
        }

        static bool hasRanOnAppStart = false;
        private void OnIntroAnimationFinished_handler()
        {
            if (!hasRanOnAppStart)
            {
                hasRanOnAppStart = true;
                _rateAppPopup.OnAppLaunch();
            }
        }

        private void OnVRClicked_handler()
        {
            PersistentSingleton<ScreenManager>.Instance.PlayInNonVR = false;
            FlurryUnifiedManager.OnStartPlaying(true);
            _healthAndSafetyWarning.Show();
        }

        private void OnNonVRClicked_handler()
        {
            PersistentSingleton<ScreenManager>.Instance.PlayInNonVR = true;
            FlurryUnifiedManager.OnStartPlaying(false);
            _nonVRModePopup.Show();
        }

        private void OnBackClicked_handler()
        {
            _title.Show();
            _gameplayModeChoice.Hide();
        }

        private void OnContinueClicked_handler()
        {
            _vRViewerInstructionalVideo.Show();
        }

        private void OnInstructionFinished_handler()
        {
            _vRViewerInstructionalVideo.Hide();
            _loadingScreenPanel.Show();
            PersistentSingleton<ScreenManager>.Instance.TriggerTransitionWithName("MainMenu.Play");
        }
        private void OnRateAppClicked_handler()
        {
#if UNITY_ANDROID
            Prime31.EtceteraAndroid.openReviewPageInPlayStore(false);
#endif
            _rateAppPopup.Hide();
            PlayerProgress.AppRatingData.OnUserRatedApp();
        }

        private void OnLaterClicked_handler()
        {
            _rateAppPopup.Hide();
            PlayerProgress.AppRatingData.OnUserDismissedRating();
        }

        private void OnContinueNonVRPopupYesClicked_handler()
        {
            _nonVRModePopup.Hide();

            PersistentSingleton<ScreenManager>.Instance.TriggerTransitionWithName("MainMenu.Play");
            Singleton<ScreensManager>.Instance.Deinitialize();
        }

        private void OnContinueNonVRPopupNoClicked_handler()
        {
            _nonVRModePopup.Hide();
        }
    }
}
