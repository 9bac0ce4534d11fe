/*
 * Shows or hides its lock object on request and keeps no other state.
 */
using UnityEngine;
using UnityEngine.UI;

public class WallpaperGroupButton : MonoBehaviour
{
    [SerializeField] private GameObject _lock;

    public void SetLockVisibility(bool bVisible)
    {
        _lock.SetActive(bVisible);
    }
}
