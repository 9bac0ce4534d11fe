/*
 * Drives one character's in-game HUD: reticle animations for hover, fill and action areas, the
 * super meter and its arrow, collectible icons, clock text, slow-motion text and a material swap
 * for the stun look. The reticle fill is timed by scaling the animator's FillSpeed so one clip
 * spans the requested duration, and _bIsFillInProgress stops a fill restarting until HoverOff or
 * OnFillCompleted clears it.
 */
using UnityEngine;
using TorbeDor;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HG_HUD_MainPanel : PanelBase {
	[SerializeField] private Animator _reticleAnimator;
    [SerializeField] private Animator _superMeterAnimator;

    [SerializeField] private Text _gameText;
	[SerializeField] private Text _slomoText;

	public SuperMeter SuperMeter;

	[SerializeField] private CollectibleHelper _collectibleHelper;
	[SerializeField] private GameObject _actionOverlay;
    [SerializeField] private GameObject _supwerPowerArrow;
    [SerializeField] private Image[] _imagesAffectedByStunEffect;

    [SerializeField] private GameObject _rightSegmentEmpty;
    [SerializeField] private GameObject _rightSegmentFilled;

    [SerializeField] private Text[] _actionTexts;
    [SerializeField] private Text[] _clearTexts;
    private string ActionTextKey = "HUD_Action_Text";
    private string ClearTextKey = "HUD_Clear_Text";

    public void StunEffect(Material mtl)
    {
        foreach(Image img in _imagesAffectedByStunEffect)
        {
            img.material = mtl;
        }
    }
	
	public string GameTime { set { _gameText.text = value; } }

	public int CollectibleCount
	{
		get
		{
			return _collectibleCount;
		}
		set
		{
			// All icons are hidden first, so lowering the count also works; a value of 3 lights
			// icons 0 to 2.
			_collectibleHelper.HideAll();
			_collectibleCount = value;
			
			for (int i = 0; i < value; i++)
			{
				_collectibleHelper.SetActive(i,true);
			}
		}
	}
	private int _collectibleCount;

	public ESuperMeterState SuperPowerArrowState
	{
		set
		{
			// Hidden and Showing swap the right segment between its empty and filled objects;
			// Using leaves the segments as they are and only plays Use.
			switch(value)
			{
				case ESuperMeterState.Hidden:
					if (_supwerPowerArrow)
                        _supwerPowerArrow.SetActive(false);
                    if(_superMeterAnimator)
                        _superMeterAnimator.SetTrigger("Hide");
                    _rightSegmentEmpty.SetActive(true);
                    _rightSegmentFilled.SetActive(false);
					break;
				case ESuperMeterState.Showing:
                    if (_supwerPowerArrow)
                        _supwerPowerArrow.SetActive(true);
                    if (_superMeterAnimator)
                        _superMeterAnimator.SetTrigger("Show");
                    _rightSegmentEmpty.SetActive(false);
                    _rightSegmentFilled.SetActive(true);
                    break;
				case ESuperMeterState.Using:
                    if (_supwerPowerArrow)
                        _supwerPowerArrow.SetActive(true);
                    if (_superMeterAnimator)
                        _superMeterAnimator.SetTrigger("Use");
                    break;
				default:
					break;
			}
		}
	}
	
	private bool _bIsFillInProgress;
	
	
	/// <summary>
	/// Clears any triggers still pending so only the next one set takes effect.
	/// </summary>
	public void ResetTriggers()
	{
        if (_reticleAnimator)
        {
            _reticleAnimator.ResetTrigger("Idle");
            _reticleAnimator.ResetTrigger("HoverOn");
            _reticleAnimator.ResetTrigger("HoverOff");
            _reticleAnimator.ResetTrigger("Action");
            _reticleAnimator.ResetTrigger("Fill");
            _reticleAnimator.ResetTrigger("Cleared");
        }
	}
	
	/// <summary>
	/// Below zero means not yet measured; StoreClipLength fills it once from the current state's
	/// length.
	/// </summary>
	private float _reticleFillAnimationLength = -1f;
	
	private void Start()
	{
		_slomoText.gameObject.SetActive(false);
		_reticleFillAnimationLength = -1f;
        SuperPowerArrowState = ESuperMeterState.Hidden;
        SuperMeter.Reset();

        foreach(Text textElement in _actionTexts)
        {
            textElement.text = Localization.Instance.GetString(ActionTextKey);
        }
        foreach(Text textElement in _clearTexts)
        {
            textElement.text = Localization.Instance.GetString(ClearTextKey);
        }
    }
	
	public void NotifyActionAreaStart()
	{
		// Unlike HoverOff, this does not reset other triggers or the fill flag.
		_reticleAnimator.SetTrigger("Action");
	}
	
	public void NotifyActionAreaClear()
	{
		_reticleAnimator.SetTrigger("Cleared");
	}

	public void SetSlowmotionTextVisibility(bool visible)
	{
		_slomoText.gameObject.SetActive(visible);
	}

    public void UseSuperPower()
    {
        PlayerController.Instance.SuperMeterState = ESuperMeterState.Hidden;
    }

	public void HoverOn()
	{
	}
	public void HoverOff()
	{
		ResetTriggers ();
		_reticleAnimator.SetTrigger ("HoverOff");
		_bIsFillInProgress = false;
	}
	
	public void SetProgressValue( float progress, float totalTime )
	{
		// Only the first positive progress after a reset starts the fill; later calls in the same
		// hover just fail this check.
		if ( progress > 0f && _bIsFillInProgress == false)
		{
			_bIsFillInProgress = true;
			_reticleAnimator.SetTrigger ("Fill");
			
			float clipLength = _reticleFillAnimationLength;
			if (clipLength < 0f)
			{
				clipLength = 1f;
			}
			// Example: a 0.5 s clip over totalTime 2 gives speed 0.25, so the clip lasts 2 s;
			// before a length is stored the clip is taken as 1 s.
			float desiredSpeed = clipLength/totalTime;
			_reticleAnimator.SetFloat("FillSpeed", desiredSpeed);
			
		}
	}
	
	protected void OnFillCompleted()
	{
		_bIsFillInProgress = false;
	}
	
	protected void StoreClipLength()
	{
		// Only the first call records a length, and it reads whatever state layer 0 is in at that
		// moment, so it gives the fill clip's length only if called while that state plays.
		if (_reticleFillAnimationLength < 0f)
		{
			// HACK as a result of animation changes on EnterFill animation.
			_reticleFillAnimationLength = _reticleAnimator.GetCurrentAnimatorStateInfo(0).length;
		}
	}
}
