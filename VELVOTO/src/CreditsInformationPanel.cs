/*
 * A DefaultPanel whose one Cancel button reports the code 1 through OnPanelButtonClicked.
 */
using UnityEngine;

public class CreditsInformationPanel : DefaultPanel
{
    public enum ButtonType
    {
        None,
        Cancel,
    }

    public void OnCancelButton()
    {
        OnPanelButtonClicked((int)ButtonType.Cancel);
    }
}
