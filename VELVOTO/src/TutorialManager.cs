/*
 * Steps through a list of tutorial stage objects, showing only the current one. It also keeps a
 * global tutorial progress step that is stored in PlayerPrefs and shared by all instances.
 */
using UnityEngine;

public class TutorialManager : BaseBehaviour {
	public enum GlobalSteps {
		Warroom,
		BoosterFTUE,
		Over
	}

	// NOTE: Its important not to clean this otherwise the interactable booster will not register.
	private static GlobalSteps _globalStep;
	private static bool _globalRead = false;
	protected static GlobalSteps GlobalStep {
		get {
			if (!_globalRead) {
				// Read once per run; a missing key yields 0, which is Warroom.
				_globalStep = (GlobalSteps)PlayerPrefs.GetInt ("TUTORIAL_GLOBAL_STEP");
				_globalRead = true;
			}
			return _globalStep;
		}
		set {
			_globalStep = value;
			PlayerPrefs.SetInt ("TUTORIAL_GLOBAL_STEP", (int)_globalStep);
		}
	}

	public GameObject[] TutorialSteps;

	/// <summary>
	/// Starts at -1 so the NextStep call in Awake activates step 0; after the last step, every step
	/// is inactive.
	/// </summary>
	protected int _pos = -1;

	public virtual void Awake() {
		NextStep ();
	}

	public void NextStep() {
		_pos++;

		for (int i = 0; i < TutorialSteps.Length; ++i) {
			TutorialSteps [i].gameObject.SetActive (i == _pos);
		}
	}

	[ContextMenu("nextblobal")]
	protected void NextGlobalStep() {
		GlobalStep = (GlobalSteps)((int)GlobalStep + 1);

		UpdateInteractables ();
	}

	public static bool IsFinished() {
		return GlobalStep == GlobalSteps.Over;
	}

	protected virtual void UpdateInteractables() {}
}
