using UnityEngine;
using System.Collections;
using System;

public class CanvasGroupTween : MonoBehaviour
{
    [SerializeField] private CanvasGroup _canvasGroup;

    public float Duration = 1f;
    public float From = 0f;
    public float To = 1f;
    public bool StartOnAwake = false;
    public float SpeedMultiplier = 1f;

    private Action _complete;

	private void Awake()
	{
        // Falls back to a CanvasGroup on the same object when none is assigned.
        if (_canvasGroup == null)
        {
            _canvasGroup = GetComponent<CanvasGroup>();
        }

        if (StartOnAwake)
        {
            StartTween(1f);
        }
	}

    /// <summary>
    /// Plays tween.
    /// </summary>
    /// <param name="speedMultiplier">Specifies coefficient for speeding up or slowing down animation. 1 is normal speed. values: (0, infinity]</param>
    public void StartTween(float speedMultiplier = 1f)
    {
        // Restarting cancels any running tween. The new one starts from its start value, not from
        // the current alpha.
        StopAllCoroutines();
        // A hide cut short by this tween does not complete.
        _complete = null;
        // The multiplier scales the duration: Duration 1 with multiplier 2 takes two seconds. A
        // value near 0 jumps straight to the end value.
        SpeedMultiplier = speedMultiplier;
        StartCoroutine(TweenRoutine(From, To, Duration));
    }

    public void StopTween()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Performs reverse animation with specified speed
    /// </summary>
    /// <param name="speedMultiplier">Speed multiplier compared to base state. 1 - default, 0 - infinite (instant transition), no upper limit, values close to upper threshold make transition less noticeable</param>
    public void ReverseTween(float speedMultiplier = 1f)
    {
        StopAllCoroutines();
        SpeedMultiplier = speedMultiplier;
        StartCoroutine(TweenRoutine(To, From, Duration));
    }

    public void Show()
    {
        StartTween(1f);
    }

    public void Hide(Action complete = null)
    {
        // _complete runs once, at the end of this hide.
        _complete = complete;
        ReverseTween(1f);
    }

    private IEnumerator TweenRoutine(float start, float dest, float duration)
    {
        float progress = 0f;
        float newDuration = Mathf.Approximately(SpeedMultiplier, 0f) ? 0f : duration * SpeedMultiplier;
        // Uses real time, so the tween advances even when Time.timeScale is 0.
        float targTime = Time.realtimeSinceStartup + newDuration;

        while (Time.realtimeSinceStartup < targTime)
        {
            // Example: duration 2 with 0.5 seconds left gives progress 0.75.
            progress = Mathf.Clamp01(1f - (targTime - Time.realtimeSinceStartup)/newDuration);

            _canvasGroup.alpha = DalvarenMath.MapRange(progress, 0f, 1f, start, dest);

            yield return null;
        }
        // Snaps to the end value. This also covers zero duration, where the loop never runs.
        _canvasGroup.alpha = dest;

        if (_complete != null)
        {
            Action complete = _complete;
            _complete = null;
            complete();
        }
    }
}
