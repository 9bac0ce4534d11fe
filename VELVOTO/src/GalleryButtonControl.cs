/*
 * Wraps the button Animator: each public call sets one trigger, and the press methods also store a
 * callback that runs when the matching completion method is called. The completion methods invoke
 * and clear their callback and show or hide the gallery button.
 */
using UnityEngine;
using UnityEngine.UI;

public class GalleryButtonControl : MonoBehaviour
{
    [SerializeField]
    private Animator _buttonAnimator = null;

    [SerializeField]
    private Button _playButton = null;

    [SerializeField]
    private Button _jumpToStartButton = null;

    [SerializeField]
    private Button _galleryButton = null;

    [SerializeField]
    private GameObject _playPauseButton = null;

    /// <summary>
    /// Each holds at most one callback; a second press before completion replaces the first, so
    /// only the latest runs.
    /// </summary>
    private System.Action _galleryButtonPressCompletion = null;
    private System.Action _moviePlauButtonPressCompletion = null;

    public void OnGalleryButtonPressed(System.Action completion = null)
    {
        _galleryButtonPressCompletion = completion;
        // Trigger names must match the Animator controller's parameters exactly, spelling
        // included.
        _buttonAnimator.SetTrigger("GalleryButtonPressed");
    }

    public void OnMoviePlayButtonPressed(System.Action completion = null)
    {
        _moviePlauButtonPressCompletion = completion;
        _buttonAnimator.SetTrigger("Play");
    }

    public void Pause()
    {
        _buttonAnimator.SetTrigger("Pause");
    }

    public void Resume()
    {
        _buttonAnimator.SetTrigger("Unpause");
    }

    /// <summary>
    /// Chooses between two rewind triggers by the video's pause state; the trigger names are used
    /// as written.
    /// </summary>
    public void RewindVideo(bool isVideoPaused)
    {
        if (isVideoPaused)
        {
            _buttonAnimator.SetTrigger("RewindWhiePaused");
        }
        else
        {
            _buttonAnimator.SetTrigger("RewindWhiePlaying");
        }
    }
        
    /// <summary>
    /// Runs the stored callback once, clears it so a repeat call runs nothing, then hides the
    /// gallery button.
    /// </summary>
    protected void OnGalleryButtonAnimationCompleted()
    {
        if (_galleryButtonPressCompletion != null)
        {
            _galleryButtonPressCompletion();
        }

        _galleryButtonPressCompletion = null;

        _galleryButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs and clears the play callback, then shows the gallery button again for the video view.
    /// </summary>
    protected void OnMoviePlayButtonAnimationCompleted()
    {
        if (_moviePlauButtonPressCompletion != null)
        {
            _moviePlauButtonPressCompletion();
        }

        _moviePlauButtonPressCompletion = null;

        _galleryButton.gameObject.SetActive(true);
    }

    protected void OnPauseButtonAnimationCompleted()
    {
    }

    protected void OnPlayAfterPauseAnimationCompleted()
    {
    }
}
