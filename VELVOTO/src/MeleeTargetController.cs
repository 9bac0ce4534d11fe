/*
 * Colors a melee target image, using the default color at Awake and letting SetSlomoColor switch
 * between the slow-motion and default colors.
 */
using UnityEngine;
using UnityEngine.UI;

public class MeleeTargetController : MonoBehaviour {

	[SerializeField]
	Image _target;

    [SerializeField]
    Color _defaultColor;

    [SerializeField]
    Color _slomoColor;

	public void Awake()
	{
		_target.color = _defaultColor;
	}

    public void SetSlomoColor (bool val)
    {
        _target.color = (val) ? _slomoColor : _defaultColor;
    }
}
