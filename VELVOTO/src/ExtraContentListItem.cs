/*
 * When Initialize is called, sets a list entry's button and lock image from the unlock state of
 * its item ID, using the booster count for booster IDs and LockedContentManager for all others.
 */
using TorbeDor;
using UnityEngine;
using UnityEngine.UI;


public class ExtraContentListItem : MonoBehaviour 
{
    [SerializeField]
    private string _itemID;
    [SerializeField]
    private GameObject _lockImage;

    public void Initialize()
    {
        Button btn = GetComponent<Button>();
        bool bUnlocked = false;

        // Any ID that contains the substring, not only an exact match, is checked by booster
        // count, and one or more boosters counts as unlocked.
        if (_itemID.Contains("BOOSTER"))
        {
            bUnlocked = PlayerProgress.GetBoosterCount() > 0;
        }
        else
        {
            // Only a result of exactly 1 counts as unlocked here.
            bUnlocked = LockedContentManager.IsUnlocked(_itemID) == 1;
        }
        btn.interactable = !bUnlocked;
        _lockImage.SetActive(!bUnlocked);
    }

}
