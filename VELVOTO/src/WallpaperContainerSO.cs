/*
 * Scriptable object mapping unlockable IDs to wallpaper textures, loaded once from Resources and
 * cached in a static field.
 */
using UnityEngine;

public class WallpaperContainerSO : ScriptableObject
{
    [System.Serializable]
    public class WallpaperInfo
    {
        public Texture2D Image;
        public string UnlockableID = string.Empty;
    }

    [SerializeField]
    private WallpaperInfo[] _infoList;

    private static WallpaperContainerSO _instance = null;

    /// <summary>
    /// Linear search where the first entry with an equal ID wins; returns null when no entry
    /// matches.
    /// </summary>
    public Texture2D GetTextureForID( string id )
    {
        foreach( WallpaperInfo info in _infoList )
        {
            if( info.UnlockableID == id )
                return info.Image;
        }

        return null;
    }

    public static WallpaperContainerSO GetProperties()
    {
        if( _instance == null )
        {
            // Loaded from a Resources asset named "WallpaperInfo"; if none is found the field
            // stays null and the load is retried on the next call.
            _instance = Resources.Load<WallpaperContainerSO>("WallpaperInfo");
        }

        return _instance;
    }
}
