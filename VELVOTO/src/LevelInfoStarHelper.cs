/*
 * Shows the first N of a fixed set of star objects to display a rating.
 */
using UnityEngine;

public class LevelInfoStarHelper : MonoBehaviour 
{
    [SerializeField]
    private GameObject[] _Stars = null;

    /// <summary>
    /// Hides all stars, then activates indices 0 to count−1; a count of 3 shows the first three,
    /// and 0 or less shows none.
    /// </summary>
    public void SetStarCount(int count)
    {
        HideAll();
        for (int i = 0; i < count; i++)
        {
            _Stars[i].SetActive(true);
        }
    }

    public void HideAll()
    {
        foreach(GameObject o in _Stars)
        {
            o.SetActive(false);
        }
    }
}
