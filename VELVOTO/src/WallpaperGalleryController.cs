/*
 * Opens and closes a wallpaper gallery through the Animator triggers "Open" and "Close", storing a
 * separate completion callback for each. OnGalleryOpened and OnGalleryClosed run those callbacks
 * and clear them, so they must be called when the matching animation ends. OnGalleryClosed is also
 * what deactivates the object. Each of the three button handlers shows preview slot 0, 1 or 2,
 * pixelated and with the lock shown when locked, and makes the pressed button the one whose canvas
 * group stops blocking raycasts.
 */
using System;
using UnityEngine;

public class WallpaperGalleryController : MonoBehaviour
{
    [SerializeField] private Animator _animator;
    [SerializeField] private CanvasGroup[] _wallpaperButtonCanvasGroups;
    
    /// <summary>
    /// An index into _wallpaperButtonCanvasGroups that the handlers set to 0, 1 or 2, so that array
    /// needs at least three entries.
    /// </summary>
    private int _currentlySelectedButton = 0;
    [SerializeField] WallpaperImagePreview _imagePreview;
    private Action _hideCompletion = null;
    private Action _showCompletion = null;

    public void Show(Action complete = null)
    {
        gameObject.SetActive(true);
        _showCompletion = complete;
        _animator.SetTrigger("Open");
    }

    public void Hide(Action complete = null)
    {
        // A second Hide before the close animation ends replaces the earlier callback, and the
        // earlier one never runs.
        _hideCompletion = complete;
        _animator.SetTrigger("Close");
    }

    public bool IsVisible
    {
        get { return gameObject.activeSelf; }
    }

    public void OnHGButtonPressed(bool bLocked)
    {
        _imagePreview.ShowImageWith(0, bLocked);
        _imagePreview.SetLockVisibility(bLocked);
        
        // Raycasts are restored on the old button before the index moves, then turned off on the
        // new one. For example, pressing SM after HG re-enables button 0 and disables button 1.
        _wallpaperButtonCanvasGroups[_currentlySelectedButton].blocksRaycasts = true;
        _currentlySelectedButton = 0;
        _wallpaperButtonCanvasGroups[_currentlySelectedButton].blocksRaycasts = false;
    }

    public void OnSMButtonPressed(bool bLocked)
    {
        _imagePreview.ShowImageWith(1, bLocked);
        _imagePreview.SetLockVisibility(bLocked);

        _wallpaperButtonCanvasGroups[_currentlySelectedButton].blocksRaycasts = true;
        _currentlySelectedButton = 1;
        _wallpaperButtonCanvasGroups[_currentlySelectedButton].blocksRaycasts = false;
    }

    public void OnBPButtonPressed(bool bLocked)
    {
        _imagePreview.ShowImageWith(2, bLocked);
        _imagePreview.SetLockVisibility(bLocked);

        _wallpaperButtonCanvasGroups[_currentlySelectedButton].blocksRaycasts = true;
        _currentlySelectedButton = 2;
        _wallpaperButtonCanvasGroups[_currentlySelectedButton].blocksRaycasts = false;
    }


    // Used internally
    public void OnGalleryOpened()
    {
        if (_showCompletion != null)
        {
            _showCompletion();
        }
        _showCompletion = null;
    }

    // Used internally
    public void OnGalleryClosed()
    {
        // The gallery is deactivated before the callback runs, so inside the callback IsVisible
        // already reads false.
        gameObject.SetActive(false);
        if (_hideCompletion != null)
        {
            _hideCompletion();
        }
        _hideCompletion = null;
    }
}
