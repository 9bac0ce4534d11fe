/*
 * Drives a reticle Animator. HoverOn and HoverOff fire the hover triggers, and SetProgressValue
 * starts the fill animation once per fill, scaling its speed so that it lasts totalTime seconds.
 * The in-progress flag blocks repeated Fill triggers until OnFillCompleted or HoverOff clears it.
 */
using UnityEngine;


public class WarroomHUD_Reticle : PanelBase
{
    [SerializeField]
    private Animator _reticleAnimator;

    private bool _bIsFillInProgress = false;

    /// <summary>
    /// A negative value means not yet set, and the first fill sets it to 1, which is used as the
    /// clip length in seconds.
    /// </summary>
    private float _reticleFillAnimationLength = -1f;

    public void SetProgressValue(float progress, float totalTime)
    {
        // Progress of 0 or less never starts a fill, and later values are ignored while a fill is
        // running.
        if (progress > 0 && !_bIsFillInProgress)
        {
            _bIsFillInProgress = true;
            _reticleAnimator.SetTrigger("Fill");
            if (_reticleFillAnimationLength < 0)
            {
                _reticleFillAnimationLength = 1f;
            }

            // Speed is the clip length divided by totalTime, so a totalTime of 2 s gives 0.5,
            // which halves the playback rate.
            float speed = _reticleFillAnimationLength / totalTime;
            _reticleAnimator.SetFloat("FillSpeed", speed);
        }
    }

    protected void OnFillCompleted()
    {
        _bIsFillInProgress = false;
    }

    public void HoverOn()
    {
        _reticleAnimator.SetTrigger("HoverOn");
    }

    public void HoverOff()
    {
        // Pending triggers are cleared first so that a queued Fill or HoverOn cannot fire after
        // HoverOff.
        ResetTriggers();
        _reticleAnimator.SetTrigger("HoverOff");
        _bIsFillInProgress = false;
    }

    public void ResetTriggers()
    {
        if (_reticleAnimator)
        {
            _reticleAnimator.ResetTrigger("Idle");
            _reticleAnimator.ResetTrigger("HoverOn");
            _reticleAnimator.ResetTrigger("HoverOff");
            _reticleAnimator.ResetTrigger("Fill");
        }
    }
}
