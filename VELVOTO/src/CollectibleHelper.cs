/*
 * Shows or hides single collectible objects from an inspector-filled array, with all of them
 * hidden on Awake.
 */
using UnityEngine;

public class CollectibleHelper : MonoBehaviour
{
    [SerializeField]
    private GameObject[] _activeCollectibles;

    void Awake()
    {
        HideAll();
    }

    public void SetActive(int idx, bool status)
    {
        // idx is a direct array index, so a value outside the array throws.
        _activeCollectibles[idx].SetActive(status);
    }

    public void HideAll()
    {
        foreach (GameObject go in _activeCollectibles)
        {
            go.SetActive(false);
        }
    }
}
