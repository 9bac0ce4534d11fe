using UnityEngine;
using TorbeDor;

/// <summary>
/// Shows or hides the beacon glow, vertical beam and click collider from one unlock check,
/// evaluated once in Awake.
/// </summary>
public class LevelUnlockable : MonoBehaviour {
	
	[Header("Unlock check")]
	[SerializeField]
	string _itemID;
	[SerializeField]
	private GameObject _glowElements; // Beam base, stakes, light circle, magic glowing
	[SerializeField]
	private SpriteRenderer _beamVertical; // Vertical beam
	[SerializeField]
	private Collider _collider; // Additional clicking area, apart from BeamVertical

	private void Awake()
	{
		// Read only once here; an unlock gained later does not show until the object is created
		// again.
		bool unlocked = (LockedContentManager.IsUnlocked(_itemID) == 1);

		if (_glowElements)
			_glowElements.SetActive(unlocked);

		if (_beamVertical)
			_beamVertical.enabled = unlocked;

		if (_collider)
			_collider.enabled = unlocked;
	}
}
