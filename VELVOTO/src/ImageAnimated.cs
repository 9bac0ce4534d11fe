/*
 * Cycles an Image's sprite through a frame array in a coroutine, advancing one frame every
 * _frameDuration seconds. Playback starts from Start or OnEnable, depending on the two flags.
 * StartAnimation replaces any running coroutine, so only one loop advances frames. StopAnimation
 * halts playback but keeps _currentFrame, so a restart resumes where it stopped unless
 * ResetAnimation runs first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class ImageAnimated : Image
{
    public Sprite[] _sprites;
    
    [SerializeField]
    private float _frameDuration = 0.15f;

    [SerializeField]
    private bool _playOnStart = true;

    [SerializeField]
    private bool _playOnEnable = false;

    [SerializeField]
    private bool _loop = true;
    public bool IsPlaying {get; private set;}

    [SerializeField]
    private float _preDelay;

    [SerializeField]
    private float _interLoopDelay;

    private int _currentFrame;

    private Coroutine _coroutine;

    protected override void Start()
    {
        base.Start();
        if(_playOnStart)
        {
            StartAnimation();
        }
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        if(_playOnEnable)
        {
            StartAnimation();
        }
    }

    public void SetFrames(Sprite[] sprites)
    {
        if(sprites != null)
            _sprites = sprites;
    }

    public void SetFrameDuration(float newDuration)
    {
        _frameDuration = newDuration;
    }

    public void StartAnimation()
    {
        IsPlaying = true;
        // Stopping the old coroutine first keeps two loops from both advancing the frame.
        if(_coroutine != null)
            StopCoroutine(_coroutine);
        _coroutine = StartCoroutine(UpdateFrame());
    }

    public void StopAnimation()
    {
        IsPlaying = false;
        if(_coroutine != null)
        {
            StopCoroutine(_coroutine);
            _coroutine = null;
        }
    }

    public void ResetAnimation()
    {
        _currentFrame = 0;
    }

    IEnumerator UpdateFrame()
    {
        if(_preDelay != 0)
        {
            // This initial wait happens once per StartAnimation, not on every loop.
            yield return new WaitForSeconds(_preDelay);
        }
        while(true)
        {
            // The wait comes before each advance, so the frame shown at start stays up for one
            // full duration.
            yield return new WaitForSeconds(_frameDuration);
            if(IsPlaying)
            {
                // Increments before comparing. With 4 sprites the frames go 1, 2, 3, and then
                // index 4 wraps to 0 when looping.
                if(++_currentFrame >= _sprites.Length)
                {
                    if(_loop)
                    {
                        _currentFrame = 0;
                        if(_interLoopDelay != 0)
                        {
                            yield return new WaitForSeconds(_interLoopDelay);
                        }
                    }
                    else
                    {
                        // Without looping, the coroutine ends on the last frame, which stays
                        // displayed while IsPlaying remains true.
                        yield break;
                    }
                }
                Sprite newSprite = _sprites[_currentFrame];
                // Null entries are skipped, so the previous sprite stays visible for that slot.
                if(newSprite != null)
                {
                    sprite = newSprite;
                }
            }
        }
    }

    [ContextMenu("Sort frames")]
    void DoSortFrames()
    {
        // Orders frames by asset name using string comparison, so a name ending in 10 sorts before
        // one ending in 2.
        Array.Sort(_sprites, delegate(Sprite a, Sprite b) 
        {
            return a.name.CompareTo(b.name);
        });
    }
}
