/*
 * Sets the preview Image to a sprite from one of two parallel arrays, pixelated or original, and
 * toggles a lock object.
 */
using UnityEngine;
using UnityEngine.UI;

public class WallpaperImagePreview : MonoBehaviour
{
    [SerializeField] private GameObject _lock;
    [SerializeField] private Image _previewImage;
    [SerializeField] private GameObject _text;
    [SerializeField] private Sprite[] _originalImages;
    [SerializeField] private Sprite[] _pixelatedImages;

    /// <summary>
    /// idx selects the same slot in either array, so both arrays need at least idx+1 entries. The
    /// gallery passes 0, 1 or 2.
    /// </summary>
    public void ShowImageWith(int idx, bool bPixelated)
    {
        if (bPixelated)
        {
            _previewImage.sprite = _pixelatedImages[idx];
        }
        else
        {
            _previewImage.sprite = _originalImages[idx];
        }
    }

    public void SetLockVisibility(bool bVisible)
    {
        _lock.SetActive(bVisible);
    }
}
