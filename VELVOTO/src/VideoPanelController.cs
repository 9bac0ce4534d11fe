/*
 * Show turns on both this object and the screen. Hide turns off only the screen, and the _bHidden
 * flag makes repeated hides do nothing.
 */
using UnityEngine;

public class VideoPanelController : MonoBehaviour
{
    [SerializeField] private GameObject _screen;
    
    private bool _bHidden = true;

    public void Show()
    {
        _bHidden = false;

        gameObject.SetActive(true);
        _screen.SetActive(true);
    }

    public void Hide()
    {
        if (_bHidden)
        {
            return;
        }

        _bHidden = true;
        _screen.SetActive(false);
    }
}
