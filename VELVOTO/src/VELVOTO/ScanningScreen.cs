/*
 * Routes the scanning screen's panel events. The main panel leads either to camera permission or
 * to the Vuforia scan view. Results raised by the VuforiaController singleton each show a matching
 * panel after calling OpenPanel. Confirm and back handlers hide their panel and call ClosePanel.
 * Controller events are subscribed each time scanning starts and are removed when leaving through
 * the main back button.
 */
using System;
using UnityEngine;
using VELVOTO.UI;
using TorbeDor;
using TorbeDor.UISystem;

namespace VELVOTO
{
    using VELVOTO.UI;
    public class ScanningScreen : BaseScreen
    {
        private ScanMainPanel _scanMain;
        private ContentLockedPopupPanel _contentLockedPopupPanel;
        private CameraPermissionPanel _cameraPermission;
        private VuforiaScanningMainPanel _vuforiaScanningMain;
        private SecretLevelUnlockPanel _secretLevelUnlock;
        private SecretLevelUnlockedPanel _secretLevelUnlocked;
        private ScanLimitReachedPanel _scanLimitReached;
        private BoosterReceivedPanel _boosterReceived;
        private AlreadyUnlockedPanel _alreadyUnlocked;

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
        }

        protected override void OnBecomeOutro()
        {
            base.OnBecomeOutro();
        }

        public override void Init()
        {
            base.Init();

            // Each panel is looked up once here, and every handler below relies on these fields,
            // so Init must run before any panel event fires.
            _scanMain = this.GetPanel<ScanMainPanel>();
            _contentLockedPopupPanel = this.GetPanel<ContentLockedPopupPanel>();
            _cameraPermission = this.GetPanel<CameraPermissionPanel>();
            _vuforiaScanningMain = this.GetPanel<VuforiaScanningMainPanel>();
            _secretLevelUnlock = this.GetPanel<SecretLevelUnlockPanel>();
            _secretLevelUnlocked = this.GetPanel<SecretLevelUnlockedPanel>();
            _scanLimitReached = this.GetPanel<ScanLimitReachedPanel>();
            _boosterReceived = this.GetPanel<BoosterReceivedPanel>();
            _alreadyUnlocked = this.GetPanel<AlreadyUnlockedPanel>();

            // Panel events are wired for the life of the screen, while VuforiaController events
            // are wired per scan session in InitializeVuforia.
            _scanMain.OnScanningScanClicked += OnScanningScanClicked_handler;
            _scanMain.OnScanningBackClicked += OnScanningBackClicked_handler;
            _scanMain.OnContentTypeClicked += OnScanningLockedContentClicked_handler;

            _contentLockedPopupPanel.OnContentLockedPopupConfirmed += OnContentLockedPopupConfirmed_handler;
            _cameraPermission.OnCameraPermissionConfirmed += OnCameraPermissionConfirmed_handler;
            _cameraPermission.OnCameraPersmissionRejected += OnCameraPersmissionRejected_handler;

            _vuforiaScanningMain.OnVuforiaScaningMainBackClicked += OnVuforiaScaningMainBackClicked_handler;

            _secretLevelUnlock.OnHeroGuyClicked += OnHeroGuyClicked_handler;
            _secretLevelUnlock.OnSpaceManClicked += OnSpaceManClicked_handler;

            _secretLevelUnlocked.OnSecretLevelUnlockedBackClicked += OnSecretLevelUnlockedBackClicked_handler;

            _scanLimitReached.OnScanLimtReachedConfirmed += OnScanLimtReachedConfirmed_handler;

            _boosterReceived.OnBoosterReceivedConfirmed += OnBoosterReceivedConfirmed_handler;

            _alreadyUnlocked.OnAlreadyUnlockedConfirmed += OnAlreadyUnlockedConfirmed_handler;
        }

        private void DeinitializeVuforia()
        {
            // Removing a C# event handler that was never added has no effect, so this can run
            // before the first InitializeVuforia.
            Singleton<VuforiaController>.Instance.OnCougarUnlocked -= OnCougarUnlocked_handler;
            Singleton<VuforiaController>.Instance.OnCougarIsAlreadyUnlocked -= OnCougarIsAlreadyUnlocked_handler;
            Singleton<VuforiaController>.Instance.OnBoosterUnlocked -= OnBoosterUnlocked_handler;
            Singleton<VuforiaController>.Instance.OnSecretLevelUnlocked -= OnSecretLevelUnlocked_handler;
            Singleton<VuforiaController>.Instance.OnScanLimitReached -= OnScanLimitReached_handler;
        }

        private void InitializeVuforia()
        {
            Singleton<VuforiaController>.Instance.OnCougarUnlocked += OnCougarUnlocked_handler;
            Singleton<VuforiaController>.Instance.OnCougarIsAlreadyUnlocked += OnCougarIsAlreadyUnlocked_handler;
            Singleton<VuforiaController>.Instance.OnBoosterUnlocked += OnBoosterUnlocked_handler;
            Singleton<VuforiaController>.Instance.OnSecretLevelUnlocked += OnSecretLevelUnlocked_handler;
            Singleton<VuforiaController>.Instance.OnScanLimitReached += OnScanLimitReached_handler;
        }

        private void OnScanningScanClicked_handler()
        {
            // Removing before adding keeps each handler subscribed once, however often Scan is
            // pressed. Without it, each press would add another copy, and one result would run its
            // handler several times.
            DeinitializeVuforia();
            InitializeVuforia();

            // Without a stored permission, the permission popup shows first, and the scan view
            // opens only from its confirm handler.
            if (!PlayerProgress.HasCameraPersmission())
            {
                _cameraPermission.Show();
            }
            else
            {
                _scanMain.Disappear();
                _vuforiaScanningMain.Show();
            }
        }

        private void OnScanningBackClicked_handler()
        {
            // Drops the controller subscriptions before leaving, so scan results no longer reach
            // this screen's panels.
            DeinitializeVuforia();
            RaiseTrigger("back");
        }

        private void OnScanningLockedContentClicked_handler(ELockedContentType type)
        {
            // The back button stays hidden while the popup is up and returns when the popup is
            // confirmed.
            _scanMain.HideBackButton();
            _contentLockedPopupPanel.Initialize(type);
            _contentLockedPopupPanel.Show();
        }

        private void OnContentLockedPopupConfirmed_handler()
        {
            _scanMain.ShowBackButton();
            _contentLockedPopupPanel.Hide();
        }

        private void OnCameraPermissionConfirmed_handler()
        {
            // Stores the consent, so the next Scan press goes straight to the scan view.
            PlayerProgress.SetCameraPermission(true);
            _cameraPermission.Hide();
            _scanMain.Disappear();
            _vuforiaScanningMain.Show();
        }

        private void OnCameraPersmissionRejected_handler()
        {
            // Only closes the popup. Nothing is stored, so the next Scan press asks again.
            _cameraPermission.Hide();
        }

        private void OnVuforiaScaningMainBackClicked_handler()
        {
            // Closes the controller's panel before swapping back to the main scan panel.
            Singleton<VuforiaController>.Instance.ClosePanel();

            _vuforiaScanningMain.Hide();
            _scanMain.Appear();
        }

        private void OnHeroGuyClicked_handler()
        {
            // Unlocks the key built from the enum name plus ".SECRET", giving "HeroGuy.SECRET"
            // with value 1.
            Singleton<VuforiaController>.Instance.OpenPanel();
            LockedContentManager.UnlockItem(Character.HeroGuy.ToString() + ".SECRET", 1);
            _secretLevelUnlock.Hide();
            _secretLevelUnlocked.Initialize(ELockedSecretLevelType.HeroGuy);
            _secretLevelUnlocked.Show();
        }

        private void OnSpaceManClicked_handler()
        {
            Singleton<VuforiaController>.Instance.OpenPanel();
            // Same flow as HeroGuy, with the key "SpaceMan.SECRET" and the SpaceMan panel type.
            LockedContentManager.UnlockItem(Character.SpaceMan.ToString() + ".SECRET", 1);
            _secretLevelUnlock.Hide();
            _secretLevelUnlocked.Initialize(ELockedSecretLevelType.SpaceMan);
            _secretLevelUnlocked.Show();
        }

        private void OnSecretLevelUnlockedBackClicked_handler()
        {
            // Reached after a Cougar unlock result and after a HeroGuy or SpaceMan choice, since
            // all three show this panel.
            _secretLevelUnlocked.Hide();
            Singleton<VuforiaController>.Instance.ClosePanel();
        }

        private void OnScanLimtReachedConfirmed_handler()
        {
            // Like the other confirm handlers, hides its panel first and then closes the
            // controller's panel.
            _scanLimitReached.Hide();
            Singleton<VuforiaController>.Instance.ClosePanel();
        }

        private void OnBoosterReceivedConfirmed_handler()
        {
            _boosterReceived.Hide();
            Singleton<VuforiaController>.Instance.ClosePanel();
        }

        private void OnAlreadyUnlockedConfirmed_handler()
        {
            _alreadyUnlocked.Hide();
            Singleton<VuforiaController>.Instance.ClosePanel();
        }

        private void OnCougarUnlocked_handler()
        {
            // Cougar unlocks reuse the secret-level-unlocked panel, set to the Cougar type,
            // without going through the choice panel.
            Singleton<VuforiaController>.Instance.OpenPanel();
            _secretLevelUnlocked.Initialize(ELockedSecretLevelType.Cougar);
            _secretLevelUnlocked.Show();
        }

        private void OnCougarIsAlreadyUnlocked_handler()
        {
            Singleton<VuforiaController>.Instance.OpenPanel();
            _alreadyUnlocked.Show();
        }

        private void OnBoosterUnlocked_handler()
        {
            Singleton<VuforiaController>.Instance.OpenPanel();
            _boosterReceived.Show();
        }

        private void OnSecretLevelUnlocked_handler()
        {
            Singleton<VuforiaController>.Instance.OpenPanel();
            bool heroIsUnlocked, spaceIsUnlocked;
            // Reads the current unlock state of both secret levels, and the two results set the
            // choice panel's button interactivity.
            LockedContentManager.AreSecretLevelsUnlocked(out heroIsUnlocked, out spaceIsUnlocked);
            _secretLevelUnlock.SetButtonInteractivity(heroIsUnlocked, spaceIsUnlocked);
            _secretLevelUnlock.Show();
        }

        private void OnScanLimitReached_handler(TimeSpan remaining)
        {
            Singleton<VuforiaController>.Instance.OpenPanel();
            // Passes the controller's remaining time to the panel before showing it.
            _scanLimitReached.Initialize(remaining);
            _scanLimitReached.Show();
        }
    }
}
