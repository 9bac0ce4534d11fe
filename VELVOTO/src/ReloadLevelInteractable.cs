/*
 * Interactable that runs the base interaction and then reloads the active scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TorbeDor;

public class ReloadLevelInteractable : InteractableObject
{
    public override void InteractionBehaviour()
    {
        base.InteractionBehaviour();

        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
