/*
 * A DefaultPanel whose Cancel and Enable buttons forward the codes 1 and 2 through
 * OnPanelButtonClicked to OnButtonPressed listeners.
 */
using TorbeDor;
using UnityEngine;


public class ConnectivityPromptPanel : DefaultPanel
{
    public enum ButtonType
    {
        None,
        Cancel,
        Enable
    }

    public void OnCancelButton()
    {
        OnPanelButtonClicked((int)ButtonType.Cancel);
    }

    public void OnEnableButton()
    {
        OnPanelButtonClicked((int)ButtonType.Enable);
    }
}
