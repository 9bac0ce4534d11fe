/*
 * Scan flow screen with a main panel, a camera notice and a scan UI panel. Scan on the main panel
 * opens the camera notice; Yes there replaces the main panel with the scan UI, No just closes the
 * notice, and Back on the scan UI brings the main panel back. Back on the main panel returns to
 * the previous screen. On exit the main panel and notice are unlocked, then all three panels are
 * hidden.
 */
namespace Screens
{
    public class TelmevioScreen : BaseUIScreen
    {
        TelmevioMainPanel _panelMain;
        CameraNoticePanel _cameraNotice;
        ScanUIPanel _scanUIPanel;

        protected override void OnScreenEnter_Internal()
        {
            _panelMain.Show();
        }

        protected override void OnScreenExit_Internal()
        {
            _panelMain.UnlockButtons();
            _cameraNotice.UnlockButtons();
            _panelMain.Hide();
            _cameraNotice.Hide();
            _scanUIPanel.Hide();
        }

        protected override void SetupPanels()
        {
            _panelMain = GetPanel<TelmevioMainPanel>();
            _cameraNotice = GetPanel<CameraNoticePanel>();
            _scanUIPanel = GetPanel<ScanUIPanel>();
        }

        protected override void SetupEvents(bool val)
        {
            if (val)
            {
                _panelMain.OnButtonPressed += HandleTelmevioMainPanelButtons;
                _cameraNotice.OnButtonPressed += HandleCameraNoticePanel;
                _scanUIPanel.OnButtonPressed += ScanPanelUI_handler;            
            }
            else
            {
                _panelMain.OnButtonPressed -= HandleTelmevioMainPanelButtons;
                _cameraNotice.OnButtonPressed -= HandleCameraNoticePanel;
                _scanUIPanel.OnButtonPressed -= ScanPanelUI_handler;
            }
        }

        /// <summary>
        /// Unknown IDs are ignored, but the main panel is unlocked after every press, including
        /// Back.
        /// </summary>
        void HandleTelmevioMainPanelButtons(int buttonId)
        {
            TelmevioMainPanel.ButtonType id = (TelmevioMainPanel.ButtonType)buttonId;

            switch(id)
            {
                case TelmevioMainPanel.ButtonType.Back:
                {
                    TorbeDor.PersistentSingleton<ScreenManager>.Instance.TriggerTransitionWithName("Previous");
                } break;

                case TelmevioMainPanel.ButtonType.Scan:
                {
                    _cameraNotice.Show();
                } break;            
            }

            _panelMain.UnlockButtons();
        }

        /// <summary>
        /// Both the main panel and the notice are unlocked after any notice press, whatever its ID.
        /// </summary>
        void HandleCameraNoticePanel(int buttonID)
        {
            CameraNoticePanel.ButtonType id = (CameraNoticePanel.ButtonType)buttonID;

            switch (id)
            {
                // The main panel is hidden rather than left under the scan UI; ScanPanelUI_handler
                // shows it again on Back.
                case CameraNoticePanel.ButtonType.Yes:
                {
                    _panelMain.Hide();
                    _cameraNotice.Hide();
                    _scanUIPanel.Show();
                } break;

                case CameraNoticePanel.ButtonType.No:
                {
                    _cameraNotice.Hide();
                } break;
            }

            _panelMain.UnlockButtons();
            _cameraNotice.UnlockButtons();
        }

        /// <summary>
        /// Only Back is handled, and no panel is unlocked here.
        /// </summary>
        private void ScanPanelUI_handler(int buttonID)
        {
            ScanUIPanel.ButtonType id = (ScanUIPanel.ButtonType)buttonID;

            switch(id)
            {
                case ScanUIPanel.ButtonType.Back:
                {
                    _panelMain.Show();
                    _scanUIPanel.Hide();
                }break;
            }
        }
    }
}
