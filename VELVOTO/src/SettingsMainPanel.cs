/*
 * Settings panel whose button hooks forward fixed IDs to listeners (1 Cancel, 2 Credits, 3 Legal,
 * matching ButtonType) and whose music and SFX handlers write straight to the sound manager's
 * static flags, then play a confirm sound. On enable the toggles are synced from those flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsMainPanel : DefaultPanel
{
	public enum ButtonType
	{
		None,
		Cancel,
		Credits,
		Legal,
		Music,
		SFX,
		Movement
	}
    [SerializeField]
    protected Toggle _sfxToggle;
    [SerializeField]
    protected Toggle _musicToggle;

	/// <summary>
	/// Re-synced on every enable so the toggles show flags that changed while the panel was hidden.
	/// </summary>
	private void OnEnable()
	{
        _sfxToggle.isOn = ATManager.IsSFXEnabled;
        _musicToggle.isOn = ATManager.IsMusicEnabled;
	}

	public void OnCancelButton()
	{
		this.OnPanelButtonClicked(1);
	}

	public void OnCreditsButton()
	{
		this.OnPanelButtonClicked(2);
	}

	public void OnLegalButton()
	{
		this.OnPanelButtonClicked(3);
	}

    public void OnMusicButton(bool enabled)
    {
        ATManager.IsMusicEnabled = enabled;
        ATManager sound = TorbeDor.Singleton<ATManager>.Instance;
        if (sound)
        {
            sound.PlaySound(EStandartSounds.ButtonOk);
        }
    }

    public void OnSFXButton(bool enabled)
    {
        ATManager.IsSFXEnabled = enabled;
        ATManager sound = TorbeDor.Singleton<ATManager>.Instance;
        if (sound)
        {
            sound.PlaySound(EStandartSounds.ButtonOk);
        }
    }

    public void OnSlide(bool enabled)
	{
    }
}
