/*
 * Turns all interactables in the configured level groups on or off at once by calling EnableAll or
 * DisableAll on each InteractableGroup. An empty array does nothing.
 */
using UnityEngine;

public class WarroomEnvironmentHelper : MonoBehaviour {

    [SerializeField]
    private InteractableGroup[] _levelInteractableGroups;

    public void EnableAllInteractables()
    {
        for (int i = 0; i < _levelInteractableGroups.Length; i++)
        {
            _levelInteractableGroups[i].EnableAll();
        }
    }

    public void DisableAllInteractables()
    {
        for (int i = 0; i < _levelInteractableGroups.Length; i++)
        {
            _levelInteractableGroups[i].DisableAll();
        }
    }
}
