/*
 * Counts down a duration using a coroutine hosted by a MonoBehaviour passed in at construction.
 * StartTimer sets the duration and launches Tick on that host. Tick subtracts real elapsed time
 * each frame until it reaches zero, clears the routine handle and then raises OnTimerRanOut.
 * IsRunning only checks whether that handle is set, so StopTimer and natural expiry both return
 * the timer to idle, and AddTime has an effect only while it runs.
 */
using System;
using System.Collections;
using UnityEngine;

// Class to update and handle logic for a timer.
public class GameTimer
{
    public Action OnTimerRanOut;

    [SerializeField]
    private float _timeLeft;
    private float _totalDuration =  10.0f;
    private Coroutine _tickTimerRoutine;
    /// <summary>
    /// Coroutine host; if it is disabled or destroyed, Unity stops Tick, and IsRunning stays true
    /// until StopTimer clears the handle.
    /// </summary>
    private MonoBehaviour _tickRunner;

    public GameTimer(MonoBehaviour routineRunner)
    {
        _tickRunner = routineRunner;
    }

    public MonoBehaviour RoutineRunner
    {
        get { return _tickRunner; }
    }

    public float TimeLeft
    {
        get
        {
            return _timeLeft;
        }
    }

    public float TotalDuration
    {
        get
        {
            return _totalDuration;
        }
    }

    public bool IsRunning
    {
        get
        {
            return _tickTimerRoutine != null;
        }
    }



    public void AddTime(float timeValue)
    {
        if (IsRunning == true)
        {
            _timeLeft = _timeLeft + timeValue;
        }
    }

    /// <summary>
    /// While a timer runs and forceRestart is false, the whole call is ignored, duration and
    /// callback included. A given callback is added to OnTimerRanOut next to any handlers already
    /// attached.
    /// </summary>
    public void StartTimer(float duration, bool forceRestart = false, Action callback = null)
    {
        if (_tickTimerRoutine != null && !forceRestart)
        {
            return;
        }
        else if (forceRestart)
        {
            StopTimer();
        }

        if (callback != null)
            OnTimerRanOut += callback;
        _totalDuration = duration;
        _timeLeft = _totalDuration;

        _tickTimerRoutine = _tickRunner.StartCoroutine(Tick());
    }

    public void StopTimer()
    {
        if (_tickTimerRoutine != null)
        {
            _tickRunner.StopCoroutine(_tickTimerRoutine);
            _tickTimerRoutine = null;
        }
    }

    IEnumerator Tick()
    {
        // Real time is used, so Time.timeScale changes such as slow motion do not slow the
        // countdown.
        float timeOfLastTick = Time.realtimeSinceStartup;
        float timeDifference = 0.0f;

        while (_timeLeft > 0.0f)
        {
            timeDifference = Time.realtimeSinceStartup - timeOfLastTick;
            // Clamps at zero. Example: 0.5 s left and 0.3 s since the last frame leaves 0.2;
            // another 0.3 s gives 0 and the loop ends.
            _timeLeft = _timeLeft - timeDifference < 0.0f ? 0.0f : _timeLeft - timeDifference;
            timeOfLastTick = Time.realtimeSinceStartup;
            yield return null;
        }
        // Cleared before the callback, so handlers see IsRunning false and can start the timer
        // again.
        _tickTimerRoutine = null;
        if (OnTimerRanOut != null)
            OnTimerRanOut();
    }
}
