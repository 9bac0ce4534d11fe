using UnityEngine;

public class StateHelper : MonoBehaviour {

	[SerializeField]
	private GameObject _routineRunnerPrefab;
	/// <summary>
	/// NOTE hash is the RoutineRunner for the performer, not just the behaviour tree
	/// </summary>
	/// <param name="hash"></param>
	/// <param name="parent"></param>
	/// <returns></returns>
	public RoutineRunner GetOrCreateStateWithHashName(int hash, GameObject parent)
	{
		// Lookup is by child name under this transform; the name is the hash's decimal text.
		var goName = hash.ToString();
		GameObject go = null;
		var child = transform.FindChild(goName);
		RoutineRunner model = null;
		if (child)
		{
			go = child.gameObject;
			model = go.GetComponent<RoutineRunner>();
		}
		else
		{
			//Setup our state
			go = GameObject.Instantiate<GameObject>(_routineRunnerPrefab);
			go.name = goName;
			go.transform.SetParent(parent.transform);
			model = go.GetComponent<RoutineRunner>();
		}
		return model;
	}
}
