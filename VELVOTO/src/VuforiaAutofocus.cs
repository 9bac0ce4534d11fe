using UnityEngine;

/// <summary>
/// Applies autofocus settings and also handles pause (which can cause the setting to be lost)
/// </summary>
public class VuforiaAutofocus: MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Registered here so focus is forced once the camera is started, and again on each resume.
		Vuforia.VuforiaBehaviour.Instance.RegisterVuforiaStartedCallback(OnVuforiaStarted);
		Vuforia.VuforiaBehaviour.Instance.RegisterOnPauseCallback(OnPaused);
	}

	void OnVuforiaStarted() {
		bool retVal = Vuforia.CameraDevice.Instance.SetFocusMode(Vuforia.CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
		//Debug.Log preserved so guaranteed to appear in final build
		Debug.Log("Force focus mode: "+retVal);
	}

	void OnPaused(bool paused)
	{
		// Only on resume; setting the mode while paused is not attempted.
		if (!paused) { // resumed
			// Set again autofocus mode when app is resumed
			bool retVal = Vuforia.CameraDevice.Instance.SetFocusMode(Vuforia.CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
			//Debug.Log preserved so guaranteed to appear in final build
			Debug.Log("Force focus mode: "+retVal);
		}
	}
}
