/*
 * Fades a loading screen canvas group between two alpha values after an optional delay. Fade
 * stores the parameters in fields and restarts the DoFade coroutine, which reads them. A fade from
 * 0 to 1 also deactivates the environment, characters and lights.
 */
using UnityEngine;
using System.Collections;
using TorbeDor;


public class LoadingScreenManager : Singleton<LoadingScreenManager> 
{
    public GameObject LoadingScreenCanvas;
    public CanvasGroup LoadingScreenCanvasGroup;
    public GameObject Environment;
    public GameObject Characters;
    public GameObject Lights;

    private float _startAlpha;
    private float _endAlpha;
    private float _delay;
    private float _duration;
    
    #region MONODEVELOP MESSAGES

    void Awake()
    {
        // Registers first, then hides the canvas and makes it transparent.
        RegisterSingleton(this);
        
        LoadingScreenCanvas.SetActive(false);
        LoadingScreenCanvasGroup.alpha = 0f;
    }
    
    #endregion
    
    public void Fade(float startAlpha = 0, float endAlpha = 1, float duration = 2, float delay = 0)
    {
        if(startAlpha == 0 && endAlpha == 1)
        {
            Environment.SetActive(false);
            Characters.SetActive(false);
            Lights.SetActive(false);
        }
        _startAlpha = startAlpha;
        _endAlpha = endAlpha;
        _duration = duration;
        _delay = delay;
        
        // Stopping before starting means only one fade runs, and it uses the fields just set.
        StopCoroutine("DoFade");
        StartCoroutine("DoFade");
    }
    
    IEnumerator DoFade()
    {
        LoadingScreenCanvas.SetActive(true);
        LoadingScreenCanvasGroup.alpha = _startAlpha;
    
        yield return new WaitForSeconds(_delay);

        float elapsedTime = 0.0f;
        float percentage = 0.0f;
        while(true)
        {   
            yield return new WaitForEndOfFrame();
            
            elapsedTime       += Time.deltaTime;
            // For example, duration 2 with 0.5 s elapsed gives 0.25; Lerp clamps any value beyond
            // 1.
            percentage         = elapsedTime / _duration;
            LoadingScreenCanvasGroup.alpha = Mathf.Lerp(_startAlpha, _endAlpha, percentage);
            
            // The loop has no exit. After completion it keeps holding endAlpha until the next Fade
            // stops it, and the canvas is deactivated only when the fade ends at zero.
            if(percentage >= 1)
            {
                LoadingScreenCanvasGroup.alpha = _endAlpha;
                if(LoadingScreenCanvasGroup.alpha == 0)
                {
                    LoadingScreenCanvas.SetActive(false);
                }
                yield return new WaitForEndOfFrame();
            }
        }
    }
}
