/*
 * A gallery entry for one wallpaper ID. Initialize, which also runs on every OnEnable with the
 * stored ItemID, shows the lock image and tints an optional image by unlock state. For three known
 * IDs it also tells an optional gallery controller whether that entry is locked. DoAction passes
 * ItemID to the string event set up in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;

public class WallpaperListItem : MonoBehaviour
{
	public string ItemID;

	[SerializeField] private GameObject _lockedImage;
    [SerializeField] private Image _imageForColorSwap;
    [SerializeField] private Color _lockedColor;
    [SerializeField] private Color _normalColor;
    [SerializeField] private UnityEventString _onClickAction;
    [SerializeField] private WallpaperGalleryController _galleryController;

    private Sprite _originalSprite;
    
	public void DoAction()
	{
		_onClickAction.Invoke(ItemID);
	}

	public void Initialize(string itemID)
    {
        ItemID = itemID;
		// Only a result of exactly 1 counts as unlocked.
		bool unlocked = LockedContentManager.IsUnlocked(ItemID) == 1;
		_lockedImage.SetActive(!unlocked);
        if (_imageForColorSwap != null)
        {
            _imageForColorSwap.color = unlocked ? _normalColor : _lockedColor;
        }

        // The controller is optional, and without it only the lock image and the tint change.
        if (_galleryController)
        {
            // Each of the three IDs calls its own controller method with true when the entry is
            // locked, and any other ID makes no call.
            if (string.Equals(itemID, "WallpaperCA"))
            {
                _galleryController.OnHGButtonPressed(!unlocked);
            }
            else if (string.Equals(itemID, "WallpaperIM"))
            {
                _galleryController.OnSMButtonPressed(!unlocked);
            }
            else if (string.Equals(itemID, "WallpaperBP"))
            {
                _galleryController.OnBPButtonPressed(!unlocked);
            }
        }
    }

    //for debugging only
	[ContextMenu("asdf")]
	void unloc()
	{
        LockedContentManager.UnlockItem(ItemID, 1);
	}

    void OnEnable()
    {
        // Reading the state again on enable picks up unlocks that happened while the item was
        // inactive.
        Initialize(ItemID);
    }
}
