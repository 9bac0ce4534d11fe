/*
 * Settings screen with a main panel and two sub-panels, legal and credits. The main panel's
 * buttons either return to the previous screen or open one sub-panel while hiding the other, so
 * opening one closes the other. Cancel on a sub-panel hides it and unlocks the main panel's
 * buttons. All three panels are subscribed on entry and unsubscribed and hidden on exit.
 */
namespace Screens
{
    public class SettingsScreen : BaseUIScreen 
    {
        SettingsMainPanel _panelMain;
        LegalInformationPanel _legalPanel;
        CreditsInformationPanel _creditsPanel;

        protected override void OnScreenEnter_Internal()
        {
            _panelMain.Show();
        }

        /// <summary>
        /// Sub-panels are hidden too, since one may still be open when the screen is left.
        /// </summary>
        protected override void OnScreenExit_Internal()
        {
            _panelMain.Hide();
            _creditsPanel.Hide();
            _legalPanel.Hide();
        }
        
        protected override void SetupPanels()
        {
            _panelMain = GetPanel<SettingsMainPanel>();
            _legalPanel = GetPanel<LegalInformationPanel>();
            _creditsPanel = GetPanel<CreditsInformationPanel>();
        }

        protected override void SetupEvents(bool val)
        {
            if(val)
            {
                _panelMain.OnButtonPressed += HandleSettingsMainPanelButtons;
                _legalPanel.OnButtonPressed += HandleLegalPanelButtons;
                _creditsPanel.OnButtonPressed += HandleCreditsPanelButtons;
            }
            else 
            {
                _panelMain.OnButtonPressed -= HandleSettingsMainPanelButtons;
                _legalPanel.OnButtonPressed -= HandleLegalPanelButtons;
                _creditsPanel.OnButtonPressed -= HandleCreditsPanelButtons;
            }
        }

        /// <summary>
        /// The cast relies on SettingsMainPanel sending Cancel as 1, Credits as 2 and Legal as 3;
        /// any other ID does nothing here.
        /// </summary>
        void HandleSettingsMainPanelButtons(int buttonId)
        {
            SettingsMainPanel.ButtonType id = (SettingsMainPanel.ButtonType)buttonId;

            switch (id)
            {
                case SettingsMainPanel.ButtonType.Cancel: 
                {
                    TorbeDor.PersistentSingleton<ScreenManager>.Instance.TriggerTransitionWithName("Previous");
                }break;

                case SettingsMainPanel.ButtonType.Legal:
                {
                    _creditsPanel.Hide();
                    _legalPanel.Show();
                }break;

                case SettingsMainPanel.ButtonType.Credits:
                {
                    _legalPanel.Hide();
                    _creditsPanel.Show();                                        
                }break;
            }
        }

        /// <summary>
        /// Only Cancel is handled; other IDs, including None, are ignored.
        /// </summary>
        void HandleLegalPanelButtons(int buttonId)
        {
            LegalInformationPanel.ButtonType id =(LegalInformationPanel.ButtonType)buttonId;

            switch(id)
            {
                case LegalInformationPanel.ButtonType.Cancel:
                {
                    _legalPanel.Hide();
                    // The main panel is unlocked only when a sub-panel closes, not when it opens.
                    _panelMain.UnlockButtons();
                }break;
            }
        }

        void HandleCreditsPanelButtons(int buttonId)
        {
            CreditsInformationPanel.ButtonType id = (CreditsInformationPanel.ButtonType)buttonId;

            switch(id)
            {
                case CreditsInformationPanel.ButtonType.Cancel:
                {
                    _creditsPanel.Hide();
                    _panelMain.UnlockButtons();
                }break;
            }
        }
    }
}
