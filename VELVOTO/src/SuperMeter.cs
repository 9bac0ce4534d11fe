using UnityEngine;
using UnityEngine.UI;

public class SuperMeter : MonoBehaviour {

    [HideInInspector]
	public float TotalMeterValue;

	[SerializeField]
	private Image _superMeterFillImage;

	/// <summary>
	/// The same value sets both the fill and the total, so fill can go above 1 and gets clamped by
	/// the image.
	/// </summary>
	public void SetMeterValue( float _val )
	{
		if (_superMeterFillImage != null)
		{
			_superMeterFillImage.fillAmount = _val;
		}
		TotalMeterValue = _val;
	}

    public void Reset()
    {
        TotalMeterValue = 0f;
        // Like SetMeterValue, this checks for a null image (the editor calls Reset before one is set).
        if (_superMeterFillImage != null)
        {
            _superMeterFillImage.fillAmount = 0f;
        }
    }

    public int filledSegments
    {
        get
        {
            return (int)Mathf.Floor(TotalMeterValue);
        }
    }

	void Awake()
    {
		TotalMeterValue = 0f;
	}

}
