/*
 * Sets up a tutorial hint panel one frame after start. It reuses a TutorialHint found under this
 * object or, failing that, spawns one from a prefab. It then fills the hint with localized header
 * and body text and the sprites, and keeps it so Hide can forward to it later.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class DefaultTutorialHintHelper : MonoBehaviour {
	[SerializeField]
	private GameObject _HintPrefab;

	[SerializeField]
	private GameObject _SpawnParent;

	[SerializeField]
	private string _HeaderKey;

	[SerializeField]
	private string _BodyKey;

	[SerializeField]
	private string _Header;

	[Multiline]
	[SerializeField]
	private string _Body;

	[SerializeField]
	private Sprite[] _Sprites;


	private TutorialHint _TutorialHint;

	// Use this for initialization
	public IEnumerator Start () {

		// Defers the child search and the localization lookup to the next frame.
		yield return null;

		// Try if already got.
		TutorialHint hint = gameObject.GetComponentInChildren<TutorialHint>();
		if (hint != null) {
			hint.Initialize (Localization.Instance.GetString(_HeaderKey), Localization.Instance.GetString(_BodyKey), _Sprites);
			_TutorialHint = hint;
		}
		else if (_HintPrefab != null) {
			GameObject go = Instantiate (_HintPrefab);
			// Passing false keeps the prefab's local transform values instead of preserving its
			// world position under the new parent.
			go.transform.SetParent (_SpawnParent.transform, false);
			Utils.ResetTransform (go.transform);
			hint = go.GetComponentInChildren<TutorialHint> ();
			if (hint != null) {
				hint.Initialize (Localization.Instance.GetString(_HeaderKey), Localization.Instance.GetString(_BodyKey), _Sprites);
				_TutorialHint = hint;
			}
		}

	}

	public void Hide() {
		// Does nothing if no hint was found or spawned.
		if (_TutorialHint != null) {
			_TutorialHint.Hide ();
		}
	}

}
