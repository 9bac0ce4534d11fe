/*
 * Finds a character's selection button by its enum value minus one, and either drains it through
 * Close or hides the Cougar button.
 */
using UnityEngine;

namespace Warroom
{
    public class CharacterHelper : MonoBehaviour
    {
        [SerializeField] private CharSelectionController[] _characterButtons;
        [SerializeField] private GameObject[] _bossDefeatedIcon;

        public void CloseSelectionInteractable(Character charType)
        {
            // Unknown has no button, so it returns before any indexing.
            if (charType == Character.Unknown)
            {
                return;
            }

            // Buttons are ordered by enum value starting at 1, so a value of 3 maps to element 2.
            var indexer = (int)charType - 1;// start from 0
            if (indexer < _characterButtons.Length)
            {
                _characterButtons[indexer].Close();
            }
        }

        public void HideCougarCharacterButton()
        {
            // Uses the same value-minus-one mapping to reach the Cougar button.
            var indexer = (int)Character.Cougar - 1;
            if (indexer < _characterButtons.Length)
            {
                _characterButtons[indexer].gameObject.SetActive(false);
            }
        }
    }
}
