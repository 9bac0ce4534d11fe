/*
 * Keeps a set of GameObjects in which only the first is active after Awake or after any call to
 * Reset.
 */
using UnityEngine;


public class HowToPlayPanels : MonoBehaviour
{
    [SerializeField]
    private GameObject[] _panels;


    public void Awake()
    {
        Reset();
    }

    public void Reset()
    {
        foreach (GameObject go in _panels)
        {
            go.SetActive(false);
        }
        // An empty array leaves everything off and avoids indexing past the end.
        if (_panels.Length > 0)
        {
            _panels[0].SetActive(true);
        }
    }
}
