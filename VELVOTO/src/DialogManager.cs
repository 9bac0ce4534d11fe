/*
 * Spawns a dialog box from a prefab, either under a given parent or at a world pose, looks the
 * dialog up by key and starts it via Init, returning the controller.
 */
using UnityEngine;
using TorbeDor;

public class DialogManager : PersistentSingleton<DialogManager> 
{
    [SerializeField]
    private GameObject _dialogPrefab;
    
    public DialogBoxController PlayDialog(string dialogKey, Transform dialogBoxParent)
    {
        DialogBoxController newController = null;

        GameObject dialogBoxGameObject = Instantiate(_dialogPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        newController = dialogBoxGameObject.GetComponent<DialogBoxController>();
        // Passing false keeps the prefab's local position, rotation and scale relative to the new
        // parent.
        newController.transform.SetParent(dialogBoxParent, false);

        // A missing key passes null into Init, which ends the box at once.
        DialogContainerSO.DialogInfo info = DialogContainerSO.GetInstance().GetDialog(dialogKey);
        // Handlers attached to the returned controller miss anything Init raises, such as
        // OnDialogEnded for a missing key.
        newController.Init(info);

        return newController;
    }

    public DialogBoxController PlayDialog(string dialogKey, Vector3 position, Vector3 localScale, Quaternion rotation)
    {
        DialogBoxController newController = null;

        GameObject dialogBoxGameObject = Instantiate(_dialogPrefab) as GameObject;
        newController = dialogBoxGameObject.GetComponent<DialogBoxController>();
        newController.transform.position = position;
        newController.transform.localScale = localScale;
        newController.transform.rotation = rotation;

        DialogContainerSO.DialogInfo info = DialogContainerSO.GetInstance().GetDialog(dialogKey);
        newController.Init(info);

        return newController;
    }
}
