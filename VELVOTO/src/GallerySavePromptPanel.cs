/*
 * Confirms a wallpaper save: Yes hides this panel and shows the saved panel, then looks up the
 * texture for wallID and saves it if one is found.
 */
using UnityEngine;


public class GallerySavePromptPanel : DefaultPanel
{
    [SerializeField] private GallerySavedPanel _savedPanel;

    [HideInInspector] public string wallID = string.Empty;

    public void OnYesButton()
    {
        Hide();
        _savedPanel.Show();
        Texture2D texture = WallpaperContainerSO.GetProperties().GetTextureForID(wallID);
        // An ID with no texture still shows the saved panel but saves nothing.
        if (texture != null)
        {
            Debug.Log("Saving wallpaper.");
            EtCeteraHelper.SaveWallpaper(texture, wallID);
        }
    }
}
