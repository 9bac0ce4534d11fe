/*
 * A progress indicator on a PanelBase. Setting ProgressFillAmount to 0 hides it, and any other
 * value shows it and sets the image fill. ShowProgressIndicator and HideProgressIndicator both
 * reset the fill to 0.
 */
using UnityEngine;
using Elnono;
using UnityEngine.UI;


public class WarroomHUD_Panel : PanelBase 
{
    [SerializeField]
    private GameObject _progress;
    [SerializeField]
    private Image _fillProgress;

    public float ProgressFillAmount
    {
        get { return _fillProgress.fillAmount; }
        set
        {
            // At exactly 0 the stored fill is left as it was, so the getter can still return the
            // previous value.
            if (value == 0)
            {
                _progress.SetActive(false);
            }
            else
            {
                _progress.SetActive(true);
                _fillProgress.fillAmount = value;
            }
        }
    }

    public void ShowProgressIndicator()
    {
        _progress.SetActive(true);
        _fillProgress.fillAmount = 0;
    }

    public void HideProgressIndicator()
    {
        _progress.SetActive(false);
        _fillProgress.fillAmount = 0;
    }
}
