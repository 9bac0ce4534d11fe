/*
 * Fills a congratulation message from a localized prefix and a character name, and on continue
 * asks its helper to remove it and re-enables targeting of interactable objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class CongratsPanel : MonoBehaviour
{
    [SerializeField]
    private string _bodyTextKey;

    [SerializeField]
    private Text _bodyText;

    [HideInInspector]
    public CongratsPanelHelper PanelHelper;

    /// <summary>
    /// Stores the helper for the continue button and sets the text to the localized _bodyTextKey
    /// string, the name in upper case, then "!"; charStr must not be null because ToUpper is called
    /// on it.
    /// </summary>
    public void Initialize(string charStr, CongratsPanelHelper helper)
    {
        PanelHelper = helper;

        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append(TorbeDor.PersistentSingleton<Localization>.Instance.GetString(_bodyTextKey));
        builder.Append(charStr.ToUpper());
        builder.Append("!");
        _bodyText.text = builder.ToString();
    }

    public void ContinueButtonPressed()
    {
        // The helper destroys the spawned panel, which is this object; Unity destroys objects at
        // the end of the frame, so the next line still runs.
        PanelHelper.Shutdown();

        TorbeDor.Singleton<VRTargetingManager>.Instance.ActivateInteractibleSearch();
    }
}
