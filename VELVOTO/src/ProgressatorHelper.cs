/*
 * Maps a 0–1 fill progress through three curves and writes the results as _AnimValue, _Threshold
 * and _Strength on the fill image's material.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressatorHelper : MonoBehaviour
{
    [SerializeField] private CanvasRenderer _renderer;
    [SerializeField] private Image _fillImage;

    [SerializeField] private AnimationCurve _animationCurve;
    [SerializeField] private AnimationCurve _thresholdCurve;
    [SerializeField] private AnimationCurve _strengthCurve;

    Material _material;

    public float FillProgress
    {
        set
        {
            var animValue = _animationCurve.Evaluate(value);
            var threshold = _thresholdCurve.Evaluate(value);
            var strength = _strengthCurve.Evaluate(value);

            // The first write clones the image's material and assigns the copy, so later writes
            // change only this image. The else branch reuses that copy.
            if (_material == null)
            {
                _material = Instantiate(_fillImage.material) as Material;
                _material.SetFloat("_AnimValue", animValue);
                _material.SetFloat("_Threshold", threshold);
                _material.SetFloat("_Strength", strength);
                _fillImage.material = _material;
            }
            else
            {
                _material.SetFloat("_AnimValue", animValue);
                _material.SetFloat("_Threshold", threshold);
                _material.SetFloat("_Strength", strength);
            }


        }
    }
}
