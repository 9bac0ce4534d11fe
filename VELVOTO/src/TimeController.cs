/*
 * Runs time warps by driving Time.timeScale along an AnimationCurve in a coroutine that advances
 * in unscaled time. Only one warp runs at a time: starting a new one stops the current routine,
 * which leaves the time scale wherever it was. Each frame the warp also scales Time.fixedDeltaTime
 * from the value captured in Awake, sets the tonemapping alpha and tells ATManager to refresh. The
 * start hook swaps in the black-and-white LUT only for positive warp scales, and the end hook
 * refreshes the LUTs only for negative ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeController : BaseBehaviourSingleton<TimeController>
{
    public AnimationCurve sloMoFactorCurve;
    public Texture2D identityLUT;
    public Texture2D blackWhiteLUT;

    public Action OnTimeWarpStart;
    public Action OnTimeWarpEnd;

    public bool IsTimeWarpRunning
    {
        get
        {
            if (_timeWarpRoutine != null)
                return true;
            else
                return false;
        }
    }

    public float DefaultFixedDeltaTime
    {
        get
        {
            return _defaultFixedDeltaTime;
        }
    }

    private float _defaultFixedDeltaTime;
    private float _warpScale;
    private float _warpDuration;
    private Coroutine _timeWarpRoutine;


    public void StartTimeWarp(AnimationCurve timeCurve, float warpScale = 1f, float timeScale = 1, Action OnStart = null, Action OnEnd = null)
    {
        if (_timeWarpRoutine != null)
            StopCoroutine(_timeWarpRoutine);

        _timeWarpRoutine = StartCoroutine(TimeWarpRoutine(timeCurve, warpScale, timeScale, OnStart, OnEnd));
    }

    private IEnumerator TimeWarpRoutine(AnimationCurve timeCurve, float warpScale, float timeScale, Action OnStart, Action OnEnd)
    {
        _warpScale = warpScale;

        if (OnTimeWarpStart != null)
            OnTimeWarpStart();
        
        if(OnStart != null)
            OnStart();

        float _animationCurveCurrentTime = 0;
        // The curve's last key sets the duration, so the curve needs at least one key. With keys
        // (0, 1) and (2, 0.2) and warpScale 1, the time scale falls from 1 to 0.2 over 2 seconds.
        // With warpScale -1 the curve is read backwards and settles on the first key's value, 1.
        _warpDuration = timeCurve.keys[timeCurve.keys.Length - 1].time;
        float targetValue = warpScale >=0 ? timeCurve.keys[timeCurve.keys.Length-1].value : timeCurve.keys[0].value;

        while (_animationCurveCurrentTime <= _warpDuration) {
			Time.timeScale = timeCurve.Evaluate(warpScale>=0 ? _animationCurveCurrentTime : _warpDuration-_animationCurveCurrentTime) * Mathf.Abs(warpScale);

            // Scaling the physics step with timeScale keeps physics stepping at the same rate in
            // real time while the game is slowed.
            Time.fixedDeltaTime = Time.timeScale * _defaultFixedDeltaTime;

            // Advances by real time, with timeScale acting as a playback speed, so the warp's own
            // length is not stretched by the slowdown it causes.
            _animationCurveCurrentTime += Time.unscaledDeltaTime * timeScale;

            TonemappingManager.Instance.Alpha = Mathf.Clamp01(warpScale >= 0 ? _animationCurveCurrentTime / _warpDuration : (_warpDuration-_animationCurveCurrentTime) / _warpDuration);

            ATManager.Instance.UpdateTimeScale();

            yield return null;
        }
        _animationCurveCurrentTime = warpScale >= 0 ? _warpDuration : 0;
        Time.timeScale = targetValue;

        Time.fixedDeltaTime = Time.timeScale * _defaultFixedDeltaTime;

        ATManager.Instance.UpdateTimeScale();

        // Cleared before the end callbacks run, so IsTimeWarpRunning already reports false inside
        // them.
        _timeWarpRoutine = null;

        if (OnTimeWarpEnd != null)
            OnTimeWarpEnd();

        if(OnEnd != null)
            OnEnd();

        yield return null;
    }


    public override void OnEnable()
    {
        base.OnEnable();

		RegisterSingleton (this);

        OnTimeWarpStart += TimeWarpStartHandler;
        OnTimeWarpEnd += TimeWarpEndHandler;
    }

    public override void OnDisable()
    {
        base.OnDisable();

        OnTimeWarpStart -= TimeWarpStartHandler;
        OnTimeWarpEnd -= TimeWarpEndHandler;
    }

    public virtual void Awake()
    {
        _defaultFixedDeltaTime = Time.fixedDeltaTime;
    }

    void TimeWarpStartHandler()
    {
        if (_warpScale > 0)
        {
            InGameUIManager.Instance.SlowMotionStateVisible = true;

            if (PlayerController.Instance.DefaultLUT == null)
                TonemappingManager.Instance._FirstLUT = identityLUT;
            TonemappingManager.Instance._SecondLUT = blackWhiteLUT;

            TonemappingManager.Instance.UpdateLUT();
        }
    }

    void TimeWarpEndHandler()
    {
        if (_warpScale < 0)
        {
            if (PlayerController.Instance.DefaultLUT == null)
                TonemappingManager.Instance._FirstLUT = null;

            TonemappingManager.Instance.UpdateLUT();
        }
    }
 }
