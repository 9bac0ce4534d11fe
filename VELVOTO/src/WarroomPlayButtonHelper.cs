/*
 * Fills the selection button for a character, found by the character's enum value.
 */
using UnityEngine;

public class WarroomPlayButtonHelper : MonoBehaviour
{
    #region SERIALIZED FIELDS

    [SerializeField]
    private PlayerCharacterSelectionButtonHelper[] _buttonHelpers;

    #endregion

    #region PUBLIC METHODS

    public void SelectCharacter(Character charType)
    {
        // Enum value 1 maps to index 0; a value of 0 gives -1, and the array access throws.
        int index = (int)charType - 1;
        _buttonHelpers[index].InitializeFilled();
    }

    #endregion

}
