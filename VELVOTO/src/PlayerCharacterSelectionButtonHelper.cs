/*
 * Hands its serialized character and customization to one CharSelectionController.
 * InitializeFilled marks that button as selected.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerCharacterSelectionButtonHelper : MonoBehaviour
{
    [SerializeField] private Character _character;
    [SerializeField] private CharacterSelectionCustomizationScriptableObject _customization;
    [SerializeField] private CharSelectionController _charSelectionController;

    public void InitializeFilled()
    {
        _charSelectionController.SetFilled();
    }
    
    private IEnumerator Start()
    {
        // Because of this one-frame delay, an earlier SetFilled keeps the fill at 1 when
        // Initialize runs.
        yield return null;
        _charSelectionController.Initialize(_character, _customization);
    }
}
