/*
 * The title screen, whose buttons report the PLAY, SCAN, FACEBOOK, SETTINGS, GALLERY or
 * ANIMATION_TEST code through OnPanelButtonClicked. Show and Hide drive an Animator with the
 * triggers "Intro", "Show" and "Hide" rather than only switching the object on and off, and the
 * animation-finished callbacks unlock the buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using TorbeDor;

public class TitlePanel : DefaultPanel
{
	/// <summary>
	/// The codes run from 0 to 4 in order, and ANIMATION_TEST is fixed at 50, so listeners must
	/// compare against these values.
	/// </summary>
	public enum ButtonType
    {
        PLAY,
        SCAN,
        FACEBOOK,
        SETTINGS,
        GALLERY,
        ANIMATION_TEST = 50
    }

	[SerializeField]
	private Animator _panelAnimator;

	[SerializeField]
	private Text _version;
    /// <summary>
    /// Static, so it is shared by every TitlePanel and outlives scene loads, and only the first
    /// Show in the process plays the intro.
    /// </summary>
    private static bool bRuninngFirstTime = true;

	public void OnPlayButton()
	{
		OnPanelButtonClicked ((int)ButtonType.PLAY);
	}

	public void OnScanButton()
	{
		OnPanelButtonClicked ((int)ButtonType.SCAN);
	}

	public void OnSettingsButton()
	{
		OnPanelButtonClicked ((int)ButtonType.SETTINGS);
	}

	public void OnFacebookButton()
	{
		OnPanelButtonClicked ((int)ButtonType.FACEBOOK);
	}

    public void OnGalleryButton()
    {
        OnPanelButtonClicked((int)ButtonType.GALLERY);
    }

    public void OnAnimationTestButton()
    {
        OnPanelButtonClicked((int)ButtonType.ANIMATION_TEST);
    }

	public void Awake()
	{
		_version.text = "Version: " + BuilderInfo.ApplicationData.BundleVersion;
	}

    public override void Show()
    {
        // This override does not call base.Show, so showing unlocks the buttons only through
        // OnIntroFinished or OnShowFinished, or through an earlier Hide.
        gameObject.SetActive(true);
        if (bRuninngFirstTime)
        {
            bRuninngFirstTime = false;
            _panelAnimator.SetTrigger("Intro");
            // The buttons stay locked through the whole intro, until OnIntroFinished runs.
            LockButtons();
            
        }
        else
        {
            _panelAnimator.SetTrigger("Show");
        }
    }

    public override void Hide()
    {
        // Hide only fires the trigger and does not deactivate the object itself.
        _panelAnimator.SetTrigger("Hide");
        UnlockButtons();
    }

    public override void OnIntroFinished()
    {
        UnlockButtons();
    }

    public override void OnShowFinished()
    {
        UnlockButtons();
    }

    
}
