/*
 * Toggles a movie texture's pause state, pauses or resumes the paired AudioSource to match, and
 * swaps the play and pause graphics.
 */
using UnityEngine;
using MMT;

public class PauseButtonScript : MonoBehaviour 
{
    [SerializeField] private MobileMovieTexture _mmt;
    [SerializeField] private AudioSource _audioSource;
    [SerializeField] private GameObject _graphicPlay;
    [SerializeField] private GameObject _graphicPause;

	public void OnPressedPause() 
	{
        _mmt.Pause = !_mmt.Pause;
        if (_mmt.Pause)
        {
            _audioSource.Pause();
        }
        else
        {
            _audioSource.UnPause();
        }
        // The graphics follow IsPlaying rather than Pause, so the pause graphic is shown while the
        // movie plays.
        _graphicPause.SetActive(_mmt.IsPlaying);
        _graphicPlay.SetActive(!_mmt.IsPlaying);
	}
}
