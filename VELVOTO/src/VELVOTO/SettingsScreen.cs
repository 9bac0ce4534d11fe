/*
 * Connects the settings panel's controls. The SFX and music toggles write ATManager's static flags
 * and then play a confirmation sound. Legal and credits open their own panels, which hide
 * themselves on back. Help and back set the main panel's GoingForHelp flag and then raise a screen
 * trigger.
 */
using TorbeDor;
using TorbeDor.UISystem;
using VELVOTO.UI;
using UnityEngine;

namespace VELVOTO
{
    using VELVOTO.UI;
    public class SettingsScreen : BaseScreen
    {
        private SettingsMainPanel _settingsMain;
        private LegalInformationPanel _legalInformation;
        private CreditsInformationPanel _creditsInformation;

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

            _settingsMain = this.GetPanel<SettingsMainPanel>();
            _legalInformation = this.GetPanel<LegalInformationPanel>();
            _creditsInformation = this.GetPanel<CreditsInformationPanel>();

            _settingsMain.OnSettingsSFXClicked += OnSettingsSFXClicked_handler;
            _settingsMain.OnSettingsMusicClicked += OnSettingsMusicClicked_handler;
            _settingsMain.OnSettingsLegalClicked += OnSettingsLegalClicked_handler;
            _settingsMain.OnSettingsCreditsClicked += OnSettingsCreditsClicked_handler;
            _settingsMain.OnSettingsHelpClicked += OnSettingsHelpClicked_handler;
            _settingsMain.OnSettingsBackClicked += OnSettingsBackClicked_handler;

            _legalInformation.OnLegalInfoBackClicked += OnLegalInfoBackClicked_handler;
            _creditsInformation.OnCreaditsInfoBackClicked += OnCreaditsInfoBackClicked_handler;
        }

        private void OnSettingsSFXClicked_handler(bool enabled)
        {
            // The static flag is set before the instance check, so the setting changes even when
            // no ATManager instance exists. Only the click sound needs the instance.
            ATManager.IsSFXEnabled = enabled;
            ATManager atm = Singleton<ATManager>.Instance;
            if (atm != null)
            {
                atm.PlaySound(EStandartSounds.ButtonOk);
            }
        }

        private void OnSettingsMusicClicked_handler(bool enabled)
        {
            // Same pattern as the SFX toggle, applied to the music flag.
            ATManager.IsMusicEnabled = enabled;
            ATManager atm = Singleton<ATManager>.Instance;
            if (atm != null)
            {
                atm.PlaySound(EStandartSounds.ButtonOk);
            }
        }

        private void OnSettingsLegalClicked_handler()
        {
            // Opens on top of the main panel, and its back handler only hides it, without raising
            // a screen trigger.
            _legalInformation.Show();
        }

        private void OnSettingsCreditsClicked_handler()
        {
            _creditsInformation.Show();
        }

        private void OnSettingsHelpClicked_handler()
        {
            // GoingForHelp is set before RaiseTrigger, so it already holds true when the help
            // transition starts. The back handler sets it false in the same order.
            _settingsMain.GoingForHelp = true;
            RaiseTrigger("help");
        }

        private void OnSettingsBackClicked_handler()
        {
            _settingsMain.GoingForHelp = false;
            RaiseTrigger("back");
        }

        private void OnLegalInfoBackClicked_handler()
        {
            _legalInformation.Hide();
        }

        private void OnCreaditsInfoBackClicked_handler()
        {
            _creditsInformation.Hide();
        }
    }
}
