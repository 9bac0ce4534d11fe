/*
 * Fades a full-view renderer between colors to black out or tint the view, and is reached as a
 * singleton. Fade stores its parameters in fields and restarts the single DoFade coroutine, so a
 * new request replaces one in progress. DoFade lerps the material color over time; at the end it
 * calls the per-call completion and then the static OnFadeComplete event. Awake leaves the view
 * opaque black, so a scene starts hidden until FadeIn runs.
 */
using System;
using System.Collections;
using TorbeDor;
using UnityEngine;

/// <summary>
/// Visual fade of screen to color to black.
/// </summary>
public class RiftFade : Singleton<RiftFade>
{
    public static event Action OnFadeComplete;

    [SerializeField] private Color _stunColor;

    private Color _startColor;
    private Color _endColor;
    private float _duration;
    private float _delay;
    private bool _jumpToStartColor;
    private Action _complete;

    private Renderer _renderer;

    private void Awake()
    {
        _renderer = this.GetComponent<Renderer>();
        RegisterSingleton(this);
        
        _renderer.material.color = Color.black;
        _renderer.enabled = true;
    }

    /// <summary>
    /// Stops any fade without firing its completion and hides the renderer.
    /// </summary>
    public void Reset()
    {
        this.StopAllCoroutines();
        _renderer.enabled = false;
        _renderer.material.color = Color.clear;
    }

    public void FadeIn(float duration, float delay, Action completion = null)
    {
        Fade(Color.black, Color.clear, duration, delay, false, completion);
    }

    public void FadeOut(float duration, float delay, Action completion = null)
    {
        Fade(Color.clear, Color.black, duration, delay, false, completion);
    }

    public void StunEffectOff(float duration, float delay, Action completion = null)
    {
        Fade(_stunColor, Color.clear, duration, delay, false, completion);
    }

    public void StunEffectOn(float duration, float delay, Action completion = null)
    {
        Fade(Color.clear, _stunColor, duration, delay, false, completion);
    }

    public void Fade(Color startColor, Color endColor, float duration, float delay, bool jumpToStartColor = false, Action complete = null)
    {
        _startColor = startColor;
        _endColor = endColor;
        _duration = duration;
        _delay = delay;
        _jumpToStartColor = jumpToStartColor;
        _complete = complete;

        // Only the string overload stops a coroutine started by name, so both calls use the name.
        this.StopCoroutine("DoFade");
        this.StartCoroutine("DoFade");
    }

    private IEnumerator DoFade()
    {
        _renderer.enabled = true;

        // Without the jump, the old color stays during the delay and snaps to near _startColor on
        // the first frame after it.
        if (_jumpToStartColor == true)
            _renderer.material.color = _startColor;

        yield return new WaitForSeconds(_delay);

        float elapsedTime = 0.0f;
        float percentage = 0.0f;

        while (true)
        {
            yield return new WaitForEndOfFrame();

            elapsedTime += Time.deltaTime;
            // With _duration 2 and 0.5 s elapsed, percentage is 0.25. Color.Lerp clamps it, so
            // overshoot on the last frame lands on _endColor.
            percentage = elapsedTime / _duration;

            _renderer.material.color = Color.Lerp(_startColor, _endColor, percentage);

            if (percentage >= 1.0f)
            {
                _renderer.material.color = _endColor;

                // A fully transparent end color hides the renderer, so FadeIn and StunEffectOff
                // leave nothing drawn.
                if (_renderer.material.color.a == 0f)
                    _renderer.enabled = false;

                yield return new WaitForEndOfFrame();

                if (_complete != null)
                    _complete();

                if (OnFadeComplete != null)
                    OnFadeComplete();

                yield break;
            }
        }
    }
}
