/*
 * Holds the dialog database and hero avatars in one asset, loaded from Resources as Dialogs and
 * cached statically. GetDialog returns the first entry whose key matches, or null after logging an
 * error; each dialog is an ordered list of lines with text and an optional avatar.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogContainerSO : ScriptableObject
{
	#region Static On-the-fly generating

    private static DialogContainerSO _instance = null;

    #endregion


    [SerializeField]
    private List<DialogInfo> _dialogDB;

    [SerializeField]
    private List<Sprite> _heroAvatars;
    
    public DialogInfo GetDialog(string key)
    {
        foreach(DialogInfo info in _dialogDB)
        {
            if (info.DialogKey == key)
            {
                return info;
            }
        }
        
        Debug.LogError("Requested an dialog for unexistent key <" + key + "> !!");
        return null;
    }
    
    public Sprite GetAvatarForPlayer()
    {
        // The index is fixed at 0, so this yields the first hero avatar, or null with a logged
        // error when the list is empty.
        int playerType = 0;

        if (playerType < _heroAvatars.Count)
        {
            return _heroAvatars[playerType];
        }

        Debug.LogError("Undefined player avatar.");
        return null;
    }
    
    public List<DialogInfo> GetRawDialogList()
    {
        return _dialogDB;
    }
    
    public List<Sprite> GetRawHeroAvatars()
    {
        return _heroAvatars;
    }

	public static DialogContainerSO GetInstance()
	{
        if( _instance == null ) 
		{
            // If the asset is missing or not of this type, the cast gives null, _instance stays
            // null and the next call tries the load again.
            _instance = Resources.Load("Dialogs") as DialogContainerSO;
        }

        return _instance;
	}

    [System.Serializable]
    public class DialogLine    
    {
	    [Multiline]
	    public string Text;        
        public Sprite Avatar;
    }


    [System.Serializable]
    public class DialogInfo
    {
        public string DialogKey;
        public List<DialogLine> Replics = new List<DialogLine>();
    }
}
