/*
 * Hides the settings panel and unchecks its toggle both in Awake and whenever the gaze-collapse
 * timer fires. On enable it copies the stored SFX and music flags from ATManager onto the toggles.
 * The settings button toggles the panel and restarts gaze-collapse tracking, and the sound toggles
 * pass their values to the panel.
 */
using UnityEngine;

namespace Warroom
{
	public class SettingsController : MonoBehaviour
	{
	    [SerializeField] private VRStopGazeCollapseable _stopGazeCollapseable;
	    [SerializeField] private SettingsMainPanel _settingsPanel;
	    [SerializeField] private CustomToggle _sfxToggle;
	    [SerializeField] private CustomToggle _musicToggle;

		
		void Awake()
		{
		    HideAll();
		    // Subscribed in Awake, so a collapse that fires at any later point closes the panel.
		    _stopGazeCollapseable.OnCollapse += HandleOnCollapse;
		}

	    private void HandleOnCollapse()
	    {
	        HideAll();
        }

        void HideAll()
	    {
	        _settingsPanel.Hide();
	        _settingsPanel.Reset();
	    }

	    void OnEnable()
	    {
	        // Copies the stored flags every time this object is enabled, so the toggles match
	        // ATManager when it appears.
	        _sfxToggle.isOn = ATManager.IsSFXEnabled;
	        _musicToggle.isOn = ATManager.IsMusicEnabled;
	    }

	    public void OnSettingsButton()
	    {
	        _settingsPanel.ProcessSettingsButton();
	        _stopGazeCollapseable.StartGazeCollapseTracking();
	    }

	    public void OnSFXButton(bool newVal)
	    {
            _settingsPanel.ProcessSFXButton(newVal);
	    }

        public void OnMusicButton(bool newVal)
        {
            _settingsPanel.ProcessMusicButton(newVal);
        }
    }
}
