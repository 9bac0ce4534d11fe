/*
 * The main panel of the scan area. Each Show refreshes an unlocked-content counter and the booster
 * display. Back is reported through OnPanelButtonClicked, but Scan opens the camera notice panel
 * instead. Buttons unlock when the show animation reports that it finished, and the end of the
 * hide animation deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TorbeDor;


public class TelmevioMainPanel : DefaultPanel
{
    [SerializeField]
    private CameraNoticePanel _cameraNotice;
    [SerializeField]
    private Text _unlockedCounterText;
    [SerializeField]
    private Text _boosterCountText;
    [SerializeField]
    private GameObject _boosterLock;

    public enum ButtonType
    {
        None,
        Back,
        Scan
    }

    public void OnCancelButton()
    {
        OnPanelButtonClicked((int)ButtonType.Back);
    }

    public void OnScanButton()
    {
        // Scan does not go through OnPanelButtonClicked, so it neither checks nor sets the button
        // lock.
        _cameraNotice.Show();
    }

    /// <summary>
    /// The counter out of 4 is the two secret levels and the character pack plus one for owning any
    /// booster; the unlock checks treat any non-zero result as unlocked.
    /// </summary>
    private void Initialize()
    {
        int unlockedCount = 0;

        if (LockedContentManager.IsUnlocked("HeroGuy.SECRET") != 0)
        {
            unlockedCount++;
        }

        if (LockedContentManager.IsUnlocked("CharacterBP") != 0)
        {
            unlockedCount++;
        }

        if (LockedContentManager.IsUnlocked("SpaceMan.SECRET") != 0)
        {
            unlockedCount++;
        }

        // The booster count is read once and then used for the counter, the lock icon and the
        // count text.
        int boosterCount = PlayerProgress.GetBoosterCount();

        if (boosterCount > 0)
        {
            unlockedCount++;
        }

        // For example, one unlocked secret level plus three boosters gives "UNLOCKED CONTENT 2/4".
        _unlockedCounterText.text = "UNLOCKED CONTENT " + unlockedCount + "/4";

        // With zero boosters the lock is shown and the count text is hidden, and with any other
        // count the reverse holds.
        _boosterLock.SetActive(boosterCount == 0);
        _boosterCountText.gameObject.SetActive(boosterCount > 0);
        _boosterCountText.text = boosterCount.ToString();
    }

    public override void Show()
    {
        base.Show();
        // Counts are refreshed on every Show, so unlocks made elsewhere appear the next time the
        // panel opens.
        Initialize();
    }

    IEnumerator DelayedShow()
    {
        yield return null;
        Initialize();
        LockButtons();
    }

    public override void OnShowFinished()
    {
        UnlockButtons();
    }

    public override void OnHideFinished()
    {
        // Deactivates once the hide animation reports its end, and unlocks the buttons for the
        // next Show.
        gameObject.SetActive(false);
        UnlockButtons();
    }
}
