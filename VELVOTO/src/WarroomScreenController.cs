/*
 * Keeps a MobileMovieTexture and an AudioSource on the same object in step, so pause, resume and
 * rewind each act on both. Every OnEnable rewinds, so the video starts from the beginning each
 * time the screen is shown again.
 */
using UnityEngine;

/// <summary>
/// Used to playback animation on theater screen in war room
/// </summary>
public class WarroomScreenController : MonoBehaviour
{
    #region Time management

    private MMT.MobileMovieTexture _mmt;
    private AudioSource _audioSource;
    /// <summary>
    /// Makes the first rewind skip the movie texture's Play call; every later rewind calls it.
    /// </summary>
    private bool _firstPlayback = true;

    #endregion

    #region Unity events

    private void Awake()
    {
        _mmt = GetComponent<MMT.MobileMovieTexture>();
        _audioSource = GetComponent<AudioSource>();
    }

    private void OnEnable()
    {
        RewindVideo();
    }

    #endregion

    #region Player

    public void Pause()
    {
        _mmt.Pause = true;
        _audioSource.Pause();
    }
    
    public void Resume()
    {
        _mmt.Pause = false;
        _audioSource.UnPause();
    }

    public bool IsPaused
    {
        get { return _mmt.Pause; }
    }

    public void RewindVideo()
    {
        // Unpauses before seeking to zero so that a rewind also resumes a paused video. The audio
        // is stopped and played again to restart it from the start.
        if (_mmt.Pause)
        {
            _mmt.Pause = false;
        }
        _mmt.PlayPosition = 0;
        _audioSource.Stop();
        _audioSource.Play();
        if (_firstPlayback == false)
        {
            _mmt.Play();
        }
        else
        {
            _firstPlayback = false;
        }
        // Reports a trailer start on every rewind, including the first.
        FlurryUnifiedManager.OnTrailerStart();
    }



    public bool FinishedPlayback
    {
        get
        {
            // Reads false until Awake has found the movie texture.
            if (_mmt != null)
            {
                return _mmt.HasFinishedPlayback;
            }
            else
            {
                return false;
            }
        }
    }


    #endregion
}
