/*
 * Scene-side scan handler that shows panels instead of raising events. Scans are ignored while
 * OnPanelOpen has marked a panel open. A Talravex scan shows a success or fail panel for
 * CharacterBP; any other scan is reported to Flurry, then opens either the secret-level choice or
 * the booster panel. Picking a secret campaign goes through OnSecretLevelChoice.
 */
using UnityEngine;
using UnityEngine.UI;
using TorbeDor;
using System;

public class VuforiaSceneController : Singleton<VuforiaSceneController>
{

    [SerializeField] ScanLimitReachedPanel _limitPanel;
    [SerializeField] GameObject _secretChoice;
    [SerializeField] Button _buttonCA, _buttonIM;
    [SerializeField] GameObject _secretUnlockCA, _secretUnlockIM;

    [SerializeField] GameObject _boosterPanel;
    [SerializeField] GameObject _BPSuccess, _BPFail;

	  /// <summary>
	  /// Set only by OnPanelOpen and cleared only by OnPanelClose; OnScanSuccess does not set it
	  /// itself.
	  /// </summary>
	  bool _somethingOpen = false;

    //----------

    void Awake()
    {
        RegisterSingleton(this);
    }


    public void OnScanSuccess(string product, bool isTalravex)
    {
        //first check if we haven't already something open
        if (_somethingOpen) return;

        Singleton<ATManager>.Instance.PlaySound(EStandartSounds.ButtonPlay);
        if (isTalravex)
        {
            if (LockedContentManager.IsUnlocked("CharacterBP") == 1)
            {
                Debug.Log("BP is allready unlocked.");
                // The fail panel is shown without unlocking again or reporting analytics.
                _BPFail.SetActive(true);
            }
            else
            {
                LockedContentManager.UnlockItem("CharacterBP", 1);
                _BPSuccess.SetActive(true);
                FlurryUnifiedManager.OnScanSuccess(product);
            }
        }
        else
        {
						// Reported once for every non-character scan.
						FlurryUnifiedManager.OnScanSuccess(product);
						//either unlock secret campaign levels, or unlock a booster
            bool isSecretCaUnlocked, isSecretImUnlocked;
            bool hasChoice = LockedContentManager.AreSecretLevelsUnlocked(out isSecretCaUnlocked, out isSecretImUnlocked);

            if (!hasChoice)
            {
                // Each button is clickable only if that campaign's secret levels are still locked;
                // with CA unlocked and IM locked, only the IM button works.
                _buttonCA.interactable = !isSecretCaUnlocked;
                _buttonIM.interactable = !isSecretImUnlocked;
                _secretChoice.SetActive(true);
            }
            else
            {
                _boosterPanel.SetActive(true);
                // The booster panel is shown before the booster count is raised.
                PlayerProgress.IncrementBooster();
            }
        }
    }

    public void OnSecretLevelChoice(bool isCA)
    {
        _secretChoice.SetActive(false);
        if (isCA)
        {
            // The enum name plus a suffix forms the key, so HeroGuy unlocks "HeroGuy.SECRET" and
            // SpaceMan "SpaceMan.SECRET".
            LockedContentManager.UnlockItem(Character.HeroGuy.ToString() + ".SECRET", 1);
            _secretUnlockCA.SetActive(true);
        }
        else
        {
            LockedContentManager.UnlockItem(Character.SpaceMan.ToString() + ".SECRET", 1);
            _secretUnlockIM.SetActive(true);
        }
    }

    public void GoTitleScene()
    {
        ScreenManager.Instance.TriggerTransitionWithName("MainMenu.Scan");
    }

    public void OnLimitReached(TimeSpan remaining)
    {
        // The panel receives the remaining wait time as given.
        _limitPanel.Enable(remaining);
    }

    public void OnPanelOpen()
    {
        _somethingOpen = true;
    }

    public void OnPanelClose()
    {
        _somethingOpen = false;
    }

    public bool IsScanAvailable()
    {
        return !_somethingOpen;
    }
}
