/*
 * A DefaultPanel with no members, which GalleryMainPanel shows when a locked wallpaper is chosen.
 */
using UnityEngine;


public class GalleryLockedPanel : DefaultPanel
{
    
}
