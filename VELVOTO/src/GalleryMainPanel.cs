/*
 * Routes wallpaper picks: an unlocked ID is handed to the save prompt, which is then shown, and
 * any other result shows the locked panel. The back button asks ScreenManager for the "Previous"
 * transition.
 */
using TorbeDor;
using UnityEngine;


public class GalleryMainPanel : DefaultPanel
{
    [SerializeField]
    private GalleryLockedPanel _lockedPanel;
    [SerializeField]
    private GallerySavePromptPanel _savePromptPanel;


    public void OnBackButton()
    {
        PersistentSingleton<ScreenManager>.Instance.TriggerTransitionWithName("Previous");
    }

    public void OnSelectWallpaper(string id)
    {
        // Only exactly 1 counts as unlocked, so 0 or any other value goes to the locked panel.
        if (LockedContentManager.IsUnlocked(id) == 1)
        {
            PromptSaving(id);
        }
        else
        {
            ShowLocked();
        }
    }

    void PromptSaving(string id)
    {
        // The ID is set before Show so that the prompt's Yes handler saves the wallpaper that was
        // chosen.
        _savePromptPanel.wallID = id;
        _savePromptPanel.Show();
    }


    void ShowLocked()
    {
        _lockedPanel.Show();
    }
}
