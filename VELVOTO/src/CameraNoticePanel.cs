/*
 * A yes/no DefaultPanel: each button handler forwards its enum value, as an int, through
 * OnPanelButtonClicked.
 */
using UnityEngine;

public class CameraNoticePanel : DefaultPanel
{
    public enum ButtonType
    {
        None,
        Yes,
        No
    }

    public void OnYesButton()
    {
        OnPanelButtonClicked((int)ButtonType.Yes);
    }

    public void OnNoButton()
    {
        OnPanelButtonClicked((int)ButtonType.No);
    }
}
