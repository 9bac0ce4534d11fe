/*
 * Moves a fixed set of objects between one stored layer and layer 0, skipping the object held in
 * HideException. The stored layer is copied from the first object on Awake, or on the first call
 * if that comes earlier.
 */
using UnityEngine;

public class InteractableGroup : MonoBehaviour
{
    [HideInInspector] // set dynamically by TutorialManager
    public GameObject HideException; // in hands or head must stay active
    [SerializeField]
    private GameObject[] _interactables;
    private int _defaultLayer = -1;

    private void Awake()
    {
        // EnableAll gives every object this first object's layer, so an object that started on a
        // different layer does not get its own back.
        if (_interactables.Length > 0)
            _defaultLayer = _interactables[0].layer;
    }

    [ContextMenu("EnableAll")]
    public void EnableAll()
    {
        if (_defaultLayer < 0 && _interactables.Length > 0)
            _defaultLayer = _interactables[0].layer;

        for (int i = 0; i < _interactables.Length; i++)
        {
            if (HideException == null)
            {
                _interactables[i].layer = _defaultLayer;
            }
            else if (HideException != null && HideException != _interactables[i])
            {
                _interactables[i].layer = _defaultLayer;
            }
        }
    }

    [ContextMenu("DisableAll")]
    public void DisableAll()
    {
        // The layer is captured before it is overwritten with 0, in case Awake has not run yet, so
        // a later EnableAll can restore it.
        if (_defaultLayer == -1 && _interactables.Length > 0)
            _defaultLayer = _interactables[0].layer;

        for (int i = 0; i < _interactables.Length; i++)
        {
            if (HideException == null)
            {
                _interactables[i].layer = 0;
            }
            else if (HideException != null && HideException != _interactables[i])
            {
                _interactables[i].layer = 0;
            }
        }
    }
}
