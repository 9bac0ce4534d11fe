/*
 * Swaps between an idle and an active image by toggling their GameObjects, and records which one
 * was last chosen in the public IsActive flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class TwoImageButton : MonoBehaviour
{
	[SerializeField]
	private Image _idle;

	[SerializeField]
	private Image _active;

    [HideInInspector]
    public bool IsActive = false;

	private void Awake()
	{
        IsActive = false;
        _active.gameObject.SetActive(false);
	}

	public void SetActiveState(bool active)
	{
		_active.gameObject.SetActive(active);
		_idle.gameObject.SetActive (!active);
        
        IsActive = active;
	}
}
