/*
 * Decides what a successful scan unlocks and announces the result through C# events, leaving any
 * display to subscribers. Scans are ignored between OpenPanel and ClosePanel. A Talravex scan
 * unlocks CharacterBP unless it is already unlocked; any other scan is reported to Flurry and then
 * either signals a secret-level unlock or grants a booster, depending on LockedContentManager.
 */
using System;
using TorbeDor;
using UnityEngine;

//* this class decides whether a new scan if available *//
//* First it checks whether there is already something open *//
public class VuforiaController : Singleton<VuforiaController>
{
    /// <summary>
    /// Set only by OpenPanel and cleared only by ClosePanel; OnScanSuccess never sets it, so a
    /// caller must open a panel to block the next scan.
    /// </summary>
    bool _somethingOpen = false;

    #region Acce+ events
    //----------
    //delegates
    public event Action OnCougarIsAlreadyUnlocked;
    public event Action OnCougarUnlocked;
    public event Action OnBoosterUnlocked;
    public event Action OnSecretLevelUnlocked;
    public event Action<TimeSpan> OnScanLimitReached;
    #endregion

    public void OnScanSuccess(string product, bool isTalravex)
    {
        if (_somethingOpen) return;

        // The sound plays before the outcome is known, including for an already unlocked
        // character.
        Singleton<ATManager>.Instance.PlaySound(EStandartSounds.ButtonPlay);
        if (isTalravex)
        {
            // The unlock state is an integer, and only 1 counts as unlocked.
            if (LockedContentManager.IsUnlocked("CharacterBP") == 1)
            {
                if (OnCougarIsAlreadyUnlocked != null)
                    OnCougarIsAlreadyUnlocked();
            }
            else
            {
                LockedContentManager.UnlockItem("CharacterBP", 1);
                if (OnCougarUnlocked != null)
                    OnCougarUnlocked();
                // Only a fresh unlock is reported to analytics; a repeat Talravex scan is not.
                FlurryUnifiedManager.OnScanSuccess(product);
            }
        }
        else
        {
            FlurryUnifiedManager.OnScanSuccess(product);
            //either unlock secret campaign levels, or unlock a booster
            bool isSecretCaUnlocked, isSecretImUnlocked;
            bool hasChoice = LockedContentManager.AreSecretLevelsUnlocked(out isSecretCaUnlocked, out isSecretImUnlocked);

            // False signals secret levels, true grants a booster; the event fires before the
            // booster count is raised, so subscribers see the old count.
            if (!hasChoice)
            {
                if (OnSecretLevelUnlocked != null)
                    OnSecretLevelUnlocked();
            }
            else
            {
                if (OnBoosterUnlocked != null)
                    OnBoosterUnlocked();
                PlayerProgress.IncrementBooster();
            }
        }
    }

    /// <summary>
    /// Only forwards the remaining time to subscribers; nothing here blocks scanning.
    /// </summary>
    public void ScanningLimitReached(TimeSpan remaining)
    {
        if (OnScanLimitReached != null)
            OnScanLimitReached(remaining);
    }

    public void OpenPanel()
    {
        _somethingOpen = true;
    }

    public void ClosePanel()
    {
        _somethingOpen = false;
    }

    public bool IsScanAvailable()
    {
        return !_somethingOpen;
    }

    void Awake()
    {
        RegisterSingleton(this);
    }
}
