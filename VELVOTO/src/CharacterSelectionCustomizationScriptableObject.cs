using UnityEngine;

/// <summary>
/// To provide configurability for character selection e.g. icon
/// </summary>
[CreateAssetMenu(fileName = "CharacterSelectionCustomizationData", menuName = "Character Customization", order = 102)]
public class CharacterSelectionCustomizationScriptableObject : ScriptableObject
{
    /// <summary>
    /// Base and fill icons are applied during Initialize.
    /// </summary>
    public Sprite BaseIcon;
    public Sprite FillIcon;
    public Sprite LockedIcon;
}
