/*
 * Chooses between VR and non-VR play. Yes and Back go through OnPanelButtonClicked, while Nope
 * sets non-VR mode, turns the screen to landscape and triggers the "MainMenu.Play" transition
 * directly.
 */
using TorbeDor;
using UnityEngine;


public class PlayModeChoosingPanel : DefaultPanel
{
    
    public enum ButtonType
    {
        None,
        Back,
        Nope,
        Yes
    }

    public void OnCancelButton()
    {
        OnPanelButtonClicked((int)ButtonType.Back);
    }

    public void OnNopeButton()
    {
        // This path never calls OnPanelButtonClicked, so the button lock does not block it and no
        // OnButtonPressed listener is told.
        PersistentSingleton<ScreenManager>.Instance.PlayInNonVR = true;
        FlurryUnifiedManager.OnStartPlaying(false);
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        
        PersistentSingleton<ScreenManager>.Instance.TriggerTransitionWithName("MainMenu.Play");
    }

    public void OnYesButton()
    {
        // PlayInNonVR is set before the listeners run, so they already see the VR choice.
        PersistentSingleton<ScreenManager>.Instance.PlayInNonVR = false;
        FlurryUnifiedManager.OnStartPlaying(true);
        OnPanelButtonClicked((int)ButtonType.Yes);
    }
}
