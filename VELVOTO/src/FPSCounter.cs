/*
 * Hides the assigned text object when the component awakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSCounter : MonoBehaviour 
{
    public Text text;

    Rect fpsLabelRect;
    Rect msLabelRect;

    void Awake()
    {
        text.gameObject.SetActive(false);
    }
}
