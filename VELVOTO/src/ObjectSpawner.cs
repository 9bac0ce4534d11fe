/*
 * Keeps one instance of each configured prefab attached at its parent transform. All instances are
 * spawned in Awake. A destroyed instance is respawned only while the spawner is not in use and the
 * main camera faces away from that spot. Setting isInUse restarts the in-use countdown. With
 * autoResetInUseFlag on, Update runs the countdown in unscaled time and clears the flag when it
 * expires. isReady tells whether every slot currently holds an instance.
 */
using UnityEngine;

[System.Serializable]
public class ObjectData {
	public Transform parentTransform;
	public GameObject objectPrefab;
	/// <summary>
	/// Compares equal to null after the instance is destroyed, which marks the slot for respawn.
	/// </summary>
	[HideInInspector] public GameObject objectInstance;
}

public class ObjectSpawner : MonoBehaviour {

	public float inUseTimer = 10.0f;
	public bool autoResetInUseFlag = false;
	public ObjectData[] objects;

	private bool _isInUse = false;
	private float _currentTimerValue = 0.0f;

	public bool isInUse
	{
		// Any assignment, true or false, resets the countdown to inUseTimer.
		set
		{
			_isInUse = value;
			_currentTimerValue = inUseTimer;
		}
		get
		{
			return _isInUse;
		}
	}
	public bool isReady
	{
		get
		{
			// An empty objects array counts as ready.
			for (int i = 0; i < objects.Length; ++i)
			{
				if (objects[i].objectInstance == null) {
					return false;
				}
			}

			return true;
		}
	}

	void Awake() {
		for (int i = 0; i < objects.Length; ++i) {
			objects[i].objectInstance = Spawn(objects[i].objectPrefab, objects[i].parentTransform);
		}
	}

	void Update() {
		UpdateInUseTimer();
		TrackPlayerGaze();
	}

	void OnDrawGizmos() {
		Gizmos.color = Color.green;
		for (int i = 0; i < objects.Length; ++i) {
			Gizmos.DrawCube(objects[i].parentTransform.position, Vector3.one);
		}
		Gizmos.color = Color.gray;
	}

	private GameObject Spawn(GameObject prefabObject, Transform parent) {
		GameObject go = Instantiate(prefabObject) as GameObject;
		go.transform.SetParent(parent);
		// The instance sits at the parent's origin with no local rotation.
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		return go;
	}

	private void TrackPlayerGaze() {
		// Without a camera manager instance, nothing is respawned.
		if (isInUse == false && TorbeDor.Singleton<PersistentCameraManager>.Instance != null) {
			for (int i = 0; i < objects.Length; ++i) {
				if(objects[i].objectInstance == null)
				{
					// The dot product of the camera forward with the unit direction to the slot is
					// the cosine of the angle between them. Below 0.5 means more than 60 degrees
					// off centre, so a slot directly to the side (0) respawns out of view.
					float dotProduct = Vector3.Dot( TorbeDor.Singleton<PersistentCameraManager>.Instance.MainCamera.transform.forward
					, (objects [i].parentTransform.position - TorbeDor.Singleton<PersistentCameraManager>.Instance.MainCamera.transform.position).normalized);

					if (dotProduct < 0.50f) {
						objects [i].objectInstance = Spawn (objects [i].objectPrefab, objects [i].parentTransform);
					}
				}
			}
		}
	}

	private void UpdateInUseTimer() {
		if (autoResetInUseFlag && _isInUse) {
			_currentTimerValue -= Time.unscaledDeltaTime;
			// Example: with inUseTimer 10, the flag clears on the first frame after 10 unscaled
			// seconds have gone by.
			if (_currentTimerValue < 0.0f) {
				_isInUse = false;
			}
		}
	}
}
