/*
 * Drives the warroom video screen and the wallpaper gallery that share one display area. It plays,
 * pauses and rewinds the video, fades CanvasGroups for the screen dimmer and the control buttons,
 * and pauses or resumes background music. Transitions are handed to GalleryButtonControl with
 * callbacks that run when its button animations finish. _bShouldPauseResume separates a first
 * play, which swaps the gallery out for the video panel, from a resume after a pause, and a
 * coroutine pauses playback once the player looks away from the video panel.
 */
using UnityEngine;
using System.Collections;
using TorbeDor;

public class ExtraContentController : MonoBehaviour 
{
	[SerializeField] private WallpaperGalleryController _galleryController = null;
	[SerializeField] private WarroomScreenController _screenController = null;
	[SerializeField] private GalleryButtonControl _galleryButtonControl = null;
	[SerializeField] private CanvasGroup _screenDimmer = null;
    [SerializeField] private VideoPanelController _videoPanelController = null;
    [SerializeField] private GameObject _GalleryBG = null;

    /// <summary>
    /// Taken from the GalleryButtonControl object in Awake and faded to show or mute the playback
    /// controls.
    /// </summary>
    private CanvasGroup _controlButtonsCanvasGroup = null;
    private bool _bIsGalleryVisible = false;
    /// <summary>
    /// False until the first play since the gallery was last opened; true means Play resumes the
    /// paused video instead of running the gallery-to-video transition.
    /// </summary>
    private bool _bShouldPauseResume = false;
    /// <summary>
    /// Holds only the latest dimming coroutine; starting another fade does not stop earlier ones.
    /// </summary>
    private Coroutine _dimmingRoutine = null;
    /// <summary>
    /// Non-null while the gaze coroutine runs, so only one tracker is started at a time.
    /// </summary>
    private Coroutine _gazeTracker = null;

	// Use this for initialization
	void Awake () 
	{
		// Starts in gallery mode with the dimmer hidden and fully transparent.
		_galleryController.Hide();
		_screenDimmer.gameObject.SetActive(false);
		_screenDimmer.alpha = 0f;
        _bIsGalleryVisible = false;
        _bShouldPauseResume = false;

        _controlButtonsCanvasGroup = _galleryButtonControl.GetComponent<CanvasGroup>();
	}

	public void ToggleWallpaperGalleryVisibility()
	{
       
	}

    /// <summary>
    /// Switches to playback: starts gaze tracking, fades the controls to 25% opacity and pauses
    /// music before either starting or resuming the video.
    /// </summary>
    public void OnPlayButton()
    {
        WarroomManager.Idle2VideoPlaybackSetup();

        TrackPlayerGaze();

        DimmCanvasGroup(_controlButtonsCanvasGroup, 0.25f, 0.5f);

        WarroomAudioManager warroomAudio = Singleton<ATManager>.Instance as WarroomAudioManager;

        if (warroomAudio)
        {
            warroomAudio.PauseMusic();
        }

        // First play: fade the dimmer to fully opaque over 0.5 s, then run the button animation,
        // whose completion hides the gallery background and shows the video panel. The dimmer is
        // switched off 1 s after the fade ends through Invoke by method name, so
        // DisableScreenDimmingPanel must keep that name.
        if (!_bShouldPauseResume)
        {
            if (_galleryController.IsVisible)
            {
                _galleryController.Hide();
            }

            DimmCanvasGroup(_screenDimmer, 1, 0.5f, () =>
                {
                    _galleryButtonControl.OnMoviePlayButtonPressed(() =>
                        {
                            _GalleryBG.SetActive(false);
                            _videoPanelController.Show();
                        }
                    );

                    Invoke("DisableScreenDimmingPanel", 1);
                }
            );

            _bShouldPauseResume = true;
        }
        else
        {
            _screenController.Resume();
            _galleryButtonControl.Resume();
        }

        // A video that reached its end is rewound so pressing Play starts it again.
        if (_screenController.FinishedPlayback)
        {
            _screenController.RewindVideo();
        }
    }

    /// <summary>
    /// Reverses OnPlayButton: stops gaze tracking, brings the controls back to full opacity,
    /// resumes music and pauses both the video and the button animation.
    /// </summary>
    public void OnPauseButton()
    {
        WarroomManager.VideoPlayback2IdleSetup();

        StopTrakingGaze();

        DimmCanvasGroup(_controlButtonsCanvasGroup, 1, 0.5f);

        WarroomAudioManager warroomAudio = Singleton<ATManager>.Instance as WarroomAudioManager;

        if (warroomAudio)
        {
            warroomAudio.ResumeMusic();
        }

        _screenController.Pause();
        _galleryButtonControl.Pause();
    }

    /// <summary>
    /// Music is paused whatever the state; the rewind animation chosen depends on whether the video
    /// is paused.
    /// </summary>
    public void OnJumpToStart()
    {
        WarroomAudioManager warroomAudio = Singleton<ATManager>.Instance as WarroomAudioManager;

        if (warroomAudio)
        {
            warroomAudio.PauseMusic();
        }

        _screenController.RewindVideo();
        _galleryButtonControl.RewindVideo(_screenController.IsPaused);
    }

    /// <summary>
    /// Returns to the gallery: dims the screen to 70%, restores the controls if faded, shows the
    /// gallery background, hides the video and clears _bShouldPauseResume so the next Play runs the
    /// full transition. The gallery itself appears only after the button animation completes.
    /// </summary>
    public void OnGalleryButtonPressed()
    {
        DimmCanvasGroup(_screenDimmer, 0.7f, 0.5f);

        if (_controlButtonsCanvasGroup.alpha != 1f)
        {
            DimmCanvasGroup(_controlButtonsCanvasGroup, 1f, 0.5f);
        }

        WarroomAudioManager warroomAudio = Singleton<ATManager>.Instance as WarroomAudioManager;

        if (warroomAudio)
        {
            warroomAudio.ResumeMusic();
        }

        _GalleryBG.SetActive(true);
           
        _videoPanelController.Hide();

        _bShouldPauseResume = false;

        _galleryButtonControl.OnGalleryButtonPressed(() =>
            {
                _galleryController.Show();
            }
        );
    }

    void DimmCanvasGroup(CanvasGroup canvasGroup, float targetAlpha, float duration = 0.5f, System.Action OnDimmFinished = null)
    {
        _dimmingRoutine = StartCoroutine(DimmCanvasGroupRoutine(canvasGroup, targetAlpha, duration, OnDimmFinished));
    }

    /// <summary>
    /// Fades alpha linearly to targetAlpha over about duration seconds of unscaled time, adding
    /// difference × deltaTime / duration per frame. From 1 to 0.25 over 0.5 s at 60 fps the step is
    /// −0.75 × (1/60) / 0.5 = −0.025, about 30 frames. The clamp lands exactly on targetAlpha so
    /// the equality test ends the loop. If alpha already equals the target, the callback runs at
    /// once inside StartCoroutine.
    /// </summary>
    IEnumerator DimmCanvasGroupRoutine(CanvasGroup canvasGroup, float targetAlpha, float duration, System.Action OnDimmFinished = null)
    {
        // An inactive object would not show the fade, so it is switched on first; fading to 0 does
        // not switch it off again.
        if (!canvasGroup.gameObject.activeSelf)
        {
            canvasGroup.gameObject.SetActive(true);
        }

        // Computed once, so the step size stays fixed for the whole fade.
        float difference = targetAlpha - canvasGroup.alpha;

        while (canvasGroup.alpha != targetAlpha)
        {
            canvasGroup.alpha += (difference / (duration / Time.unscaledDeltaTime));

            if (difference > 0)
            {
                canvasGroup.alpha = Mathf.Clamp(canvasGroup.alpha, 0, targetAlpha);
            }
            else
            {
                canvasGroup.alpha = Mathf.Clamp(canvasGroup.alpha, targetAlpha, 1);
            }

            yield return null;
        }

        if (OnDimmFinished != null)
        {
            OnDimmFinished();
        }
    }

    void TrackPlayerGaze()
    {
        if (_gazeTracker != null)
        {
            return;
        }

        _gazeTracker = StartCoroutine(TrackPlayerGazeOrientation());
    }

    void StopTrakingGaze()
    {
        if (_gazeTracker != null)
        {
            StopCoroutine(_gazeTracker);
            _gazeTracker = null;
        }
    }

    /// <summary>
    /// Compares the camera's forward vector with the direction to the video panel; a dot above 0.55
    /// means the panel is within about 57° of view. The check runs once before waiting, so a player
    /// already looking away is paused in the same frame. When the gaze leaves, OnPauseButton runs
    /// and the reference is cleared so the next play can start a new tracker.
    /// </summary>
    IEnumerator TrackPlayerGazeOrientation()
    {
        float dot;

        dot = Vector3.Dot(TorbeDor.Singleton<PersistentCameraManager>.Instance.MainCamera.transform.forward, (_videoPanelController.transform.position - 
                                TorbeDor.Singleton<PersistentCameraManager>.Instance.MainCamera.transform.position).normalized);

        while (dot > 0.55f)
        {
            dot = Vector3.Dot(TorbeDor.Singleton<PersistentCameraManager>.Instance.MainCamera.transform.forward, (_videoPanelController.transform.position - 
                                  TorbeDor.Singleton<PersistentCameraManager>.Instance.MainCamera.transform.position).normalized);
            yield return null;
        }

        OnPauseButton();

        _gazeTracker = null;
        
    }

    /// <summary>
    /// Called by name through Invoke in OnPlayButton.
    /// </summary>
    void DisableScreenDimmingPanel()
    {
        _screenDimmer.gameObject.SetActive(false);
    }
}
