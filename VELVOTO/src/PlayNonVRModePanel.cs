/*
 * Three buttons forward Back, Nope and Yes as 1, 2 and 3 through OnPanelButtonClicked, and the
 * first press that is accepted locks the panel until it is shown again.
 */
using UnityEngine;


public class PlayNonVRModePanel : DefaultPanel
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
        OnPanelButtonClicked((int)ButtonType.Nope);
    }

    public void OnYesButton()
    {
        OnPanelButtonClicked((int)ButtonType.Yes);
    }
}
