/*
 * Main menu screen that routes title panel buttons either to sub-screen transitions or into the
 * play flow. Playing goes through a chain of panels: PLAY opens the mode choosing panel, its Yes
 * opens the health and safety panel, that panel's continue opens the VR instruction panel, and
 * that panel's button switches to landscape and triggers the "MainMenu.Play" transition. On entry
 * the screen forces portrait orientation and destroys any leftover persistent camera; on exit it
 * hides all four panels. Button handlers call UnlockButtons on the panels they came from after
 * acting.
 */
using UnityEngine;

namespace Screens
{
    public class MainMenuScreen : BaseUIScreen 
    {
        TitlePanel _titlePanel;
        PlayModeChoosingPanel _modeChoosingPanel;
        VRInstructionPanel _vrInstructionPanel;
        HealthAndSafetyPanel _healthAndSafetyPanel;
        
        protected override void OnScreenEnter_Internal()
        {
            _titlePanel.Show();
            // Portrait is set on every entry because the play path leaves the device in landscape.
            Screen.orientation = ScreenOrientation.Portrait;

            GameObject pCamera = GameObject.FindWithTag("PersistentCamera"); // no need to keep the camera here anymore..
            if (pCamera != null)
            {
                Destroy(pCamera);
            }
        }

        /// <summary>
        /// Every panel is hidden, not just the title panel, so sub-panels opened during the play
        /// flow are closed when the screen is left.
        /// </summary>
        protected override void OnScreenExit_Internal()
        {
            _titlePanel.Hide();
            _modeChoosingPanel.Hide();    
            _vrInstructionPanel.Hide();
            _healthAndSafetyPanel.Hide();

        }

        protected override void SetupPanels()
        {
           _titlePanel = GetPanel<TitlePanel>();
           _modeChoosingPanel = GetPanel<PlayModeChoosingPanel>();
           _vrInstructionPanel = GetPanel<VRInstructionPanel>();
           _healthAndSafetyPanel = GetPanel<HealthAndSafetyPanel>();
        }

        protected override void SetupEvents(bool bEnter)
        {
            if (bEnter)
            {
                _titlePanel.OnButtonPressed += HandleTitlePanelButtons;
                _modeChoosingPanel.OnButtonPressed += HandleModeChoosingPanel;
                _vrInstructionPanel.OnButtonPressed += HandleInstructionVideo;
                // The health and safety panel uses a parameterless continue event, unlike the int
                // button events of the other panels.
                _healthAndSafetyPanel.OnContinueButtonPressed += HandleHealdAndSafetyPanel;
            }
            else
            {
                _titlePanel.OnButtonPressed -= HandleTitlePanelButtons;
                _modeChoosingPanel.OnButtonPressed -= HandleModeChoosingPanel;
                _vrInstructionPanel.OnButtonPressed -= HandleInstructionVideo;
                _healthAndSafetyPanel.OnContinueButtonPressed -= HandleHealdAndSafetyPanel;
            }
        }

        /// <summary>
        /// Unknown IDs fall through the switch; the title panel is unlocked in every case,
        /// including after a transition is triggered.
        /// </summary>
        void HandleTitlePanelButtons(int buttonId)
        {
            TitlePanel.ButtonType id = (TitlePanel.ButtonType)buttonId;

            switch(id)
            {
                case TitlePanel.ButtonType.PLAY:
                {
                    _modeChoosingPanel.Show();                    
                }break;

                case TitlePanel.ButtonType.SCAN:
                {
                    TorbeDor.PersistentSingleton<ScreenManager>.Instance.TriggerTransitionWithName("MainMenu.Scan");

                }break;
                
                case TitlePanel.ButtonType.FACEBOOK:
                {
                    TorbeDor.PersistentSingleton<ScreenManager>.Instance.TriggerTransitionWithName("MainMenu.Facebook");
                }break;

                case TitlePanel.ButtonType.SETTINGS:
                {                    
                    TorbeDor.PersistentSingleton<ScreenManager>.Instance.TriggerTransitionWithName("MainMenu.Settings");                    
                }break;
                case TitlePanel.ButtonType.GALLERY:
                {
                    TorbeDor.PersistentSingleton<ScreenManager>.Instance.TriggerTransitionWithName("MainMenu.Gallery");                    
                }break;
            }
            _titlePanel.UnlockButtons();
        }

        void HandleModeChoosingPanel(int buttonID)
        {
            PlayModeChoosingPanel.ButtonType id = (PlayModeChoosingPanel.ButtonType)buttonID;

            switch(id)
            {
                case PlayModeChoosingPanel.ButtonType.Back:
                {
                    _modeChoosingPanel.Hide();
                }break;
            
                // Nope changes nothing here, so only the unlock calls below run.
                case PlayModeChoosingPanel.ButtonType.Nope:
                {// the vr cases are now treated on the health an safety panel (since it is the last action we need from the player)
                }break;

                case PlayModeChoosingPanel.ButtonType.Yes:
                {
                    _healthAndSafetyPanel.Show();
                }break;
            }
            _titlePanel.UnlockButtons();
            _modeChoosingPanel.UnlockButtons();
        }

        /// <summary>
        /// Any button on the instruction panel starts play, since buttonID is not inspected.
        /// </summary>
        void HandleInstructionVideo(int buttonID)
        {
            _vrInstructionPanel.Hide();
            // Landscape is set before the transition; on returning, OnScreenEnter_Internal sets
            // portrait again.
            Screen.orientation = ScreenOrientation.LandscapeLeft;

            TorbeDor.PersistentSingleton<ScreenManager>.Instance.TriggerTransitionWithName("MainMenu.Play");
            _titlePanel.UnlockButtons();
        }

        /// <summary>
        /// Only shows the next panel; the health and safety panel is not hidden here.
        /// </summary>
        void HandleHealdAndSafetyPanel()
        {
            _vrInstructionPanel.Show();
        }

        /// <summary>
        /// Maps PlayNonVRModePanel buttons: Nope starts play in non-VR mode in landscape, Yes
        /// starts play with non-VR turned off, and Back does nothing beyond unlocking the mode
        /// choosing panel.
        /// </summary>
        void HandleNonVrMode(int buttonID)
        {
            PlayNonVRModePanel.ButtonType id = (PlayNonVRModePanel.ButtonType)buttonID;

            switch(id)
            {
                case PlayNonVRModePanel.ButtonType.Back:
                {}break;

                case PlayNonVRModePanel.ButtonType.Nope:
                {
                    TorbeDor.PersistentSingleton<ScreenManager>.Instance.PlayInNonVR = true;
                    Screen.orientation = ScreenOrientation.LandscapeLeft;
                    TorbeDor.PersistentSingleton<ScreenManager>.Instance.TriggerTransitionWithName("MainMenu.Play");
                }break;
                
                case PlayNonVRModePanel.ButtonType.Yes:
                {
                    // Orientation is left unchanged on this path.
                    TorbeDor.PersistentSingleton<ScreenManager>.Instance.PlayInNonVR = false;
                    TorbeDor.PersistentSingleton<ScreenManager>.Instance.TriggerTransitionWithName("MainMenu.Play");
                } break;
            }
            _modeChoosingPanel.UnlockButtons();
        }
    }
}
