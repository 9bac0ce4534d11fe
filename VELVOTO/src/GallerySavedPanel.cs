/*
 * A DefaultPanel with no members, shown after a save is confirmed.
 */
using UnityEngine;


public class GallerySavedPanel : DefaultPanel
{
    
}
