/*
 * Controls which war-room level beacons are shown, and their beacon state, for the selected
 * character. Each character has a VR set and a non-VR set, except Cougar, which has one.
 * ActivateLevelInteractablesFor reads the ScreenManager's PlayInNonVR flag, enables the chosen
 * character's beacons and sets the other character's beacons inactive. Choosing Cougar hides every
 * other set. Awake starts with the Cougar set hidden.
 */
using UnityEngine;

public class WarroomLevelBeaconsHelper : MonoBehaviour 
{
    #region SERIALIZED FIELDS

    [SerializeField]
    private LevelTypeHelper[] _heroGuyLevels;

    [SerializeField]
    private LevelTypeHelper[] _spaceManLevels;

    [SerializeField]
    private LevelTypeHelper[] _cougarLevels;

    [SerializeField]
    private LevelTypeHelper[] _heroGuyNonVRLevels;

    [SerializeField]
    private LevelTypeHelper[] _spaceManNonVRLevels;

    #endregion

    #region UNITY MESSAGES

    void Awake()
    {
        HideCougarInteractables();
    }

    #endregion

    #region PUBLIC METHODS
    
    public void ActivateLevelInteractablesFor(Character charType)
    {
        // Decides which of each character's two arrays HandleInteractablesSetup touches; the other
        // array is left as it was.
        bool playInNonVR = TorbeDor.PersistentSingleton<ScreenManager>.Instance.PlayInNonVR;
        switch(charType)
        {
            case Character.HeroGuy:
                // The selected character's unlocked beacons become Active and the other
                // character's unlocked beacons become Inactive; locked beacons keep their state.
                HandleInteractablesSetup(_heroGuyNonVRLevels, _heroGuyLevels, playInNonVR, true);
                HandleInteractablesSetup(_spaceManNonVRLevels, _spaceManLevels, playInNonVR, false);
                HideCougarInteractables();
                break;
            case Character.SpaceMan:
                HandleInteractablesSetup(_spaceManNonVRLevels, _spaceManLevels, playInNonVR, true);
                HandleInteractablesSetup(_heroGuyNonVRLevels, _heroGuyLevels, playInNonVR, false);
                HideCougarInteractables();
                break;
            // Character values other than these three do nothing.
            case Character.Cougar:
                HideAllLevelInteractablesExceptCougar();
                ShowCougarInteractables();
                break;
        }
    }

    public void HideCougarInteractables()
    {
        foreach(var item in _cougarLevels)
        {
            item.gameObject.SetActive(false);
        }
    }

    public void ShowCougarInteractables()
    {
        foreach(var item in _cougarLevels)
        {
            item.gameObject.SetActive(true);
            // Locked Cougar beacons are shown, but their state is left unchanged.
            if(item.IsUnlocked)
            {
                item.BeaconState = Warroom.ELevelBeaconState.Active;
            }
        }
    }

    /// <summary>
    /// Calls HideInfoController on the character's Active beacons, except inter.
    /// </summary>
    public void HidelAllExcept(Character charType, LevelTypeHelper inter)
    {
        switch(charType)
        {
            case Character.HeroGuy:
                HideAllExcept_internal(_heroGuyLevels, inter);
                break;
            case Character.SpaceMan:
                HideAllExcept_internal(_spaceManLevels, inter);
                break;
            case Character.Cougar:
                HideAllExcept_internal(_cougarLevels, inter);
                break;
        }
    }

    #endregion

    #region PRIVATE METHODS

    /// <summary>
    /// With active true, every item is shown, tutorials are forced Active and unlocked items are
    /// set Active, so a locked tutorial still ends up Active. With active false, every item is
    /// shown, then tutorials are hidden and unlocked items are set Inactive. For example, with
    /// active false an unlocked tutorial in VR is hidden and keeps its state, while in non-VR it is
    /// hidden and still set Inactive.
    /// </summary>
    private void HandleInteractablesSetup(LevelTypeHelper[] nonvr, LevelTypeHelper[] vr, bool playNonVR, bool active)
    {
        Warroom.ELevelBeaconState state = active ? Warroom.ELevelBeaconState.Active : Warroom.ELevelBeaconState.Inactive;
        if(playNonVR)
        {
            if(active)   
            {
                foreach(var item in nonvr)
                {
                    item.gameObject.SetActive(true);
                    if(item._levelType == ELevelType.TUTORIAL)
                    {
                        item.BeaconState = Warroom.ELevelBeaconState.Active;
                    }
                    if(item.IsUnlocked)
                    {
                        item.BeaconState = state;
                    }
                }
            }
            else
            {
                foreach(var item in nonvr)
                {
                    item.gameObject.SetActive(true);
                    if(item._levelType == ELevelType.TUTORIAL)
                    {
                        item.gameObject.SetActive(false);
                    }
                    if(item.IsUnlocked)
                    {
                        item.BeaconState = state;
                    }
                }
            }
        }
        else
        {
            if(active)
            {
                foreach(var item in vr)
                {
                    item.gameObject.SetActive(true);
                    if(item._levelType == ELevelType.TUTORIAL)
                    {
                        item.BeaconState = Warroom.ELevelBeaconState.Active;
                    }
                    if(item.IsUnlocked)
                    {
                        item.BeaconState = state;
                    }
                }
            }
            else
            {
                foreach(var item in vr)
                {
                    item.gameObject.SetActive(true);
                    if(item._levelType == ELevelType.TUTORIAL)
                    {
                        item.gameObject.SetActive(false);
                        // Skips the state update, which differs from the non-VR branch above.
                        continue;
                    }
                    if(item.IsUnlocked)
                    {
                        item.BeaconState = state;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets every HeroGuy and SpaceMan beacon, VR and non-VR, to Inactive and hides it.
    /// </summary>
    private void HideAllLevelInteractablesExceptCougar()
    {
        foreach(var item in _heroGuyLevels)
        {
            item.BeaconState = Warroom.ELevelBeaconState.Inactive;
            item.gameObject.SetActive(false);
        }
        foreach(var item in _spaceManLevels)
        {
            item.BeaconState = Warroom.ELevelBeaconState.Inactive;
            item.gameObject.SetActive(false);
        }
        // The non-VR sets go too, as HandleInteractablesSetup showed them when playing without VR.
        foreach(var item in _heroGuyNonVRLevels)
        {
            item.BeaconState = Warroom.ELevelBeaconState.Inactive;
            item.gameObject.SetActive(false);
        }
        foreach(var item in _spaceManNonVRLevels)
        {
            item.BeaconState = Warroom.ELevelBeaconState.Inactive;
            item.gameObject.SetActive(false);
        }
    }

    private void HideAllExcept_internal(LevelTypeHelper[] levels, LevelTypeHelper inter)
    {
        for(int i = 0; i < levels.Length; i++)
        {
            LevelTypeHelper lvl = levels[i];
            if(lvl.BeaconState == Warroom.ELevelBeaconState.Active)
            {
                // A null inter compares unequal to every level, so every Active beacon gets its
                // info hidden.
                if(inter != lvl)
                {
                    lvl.HideInfoController();
                }
            }
        }
    }

    #endregion
}
