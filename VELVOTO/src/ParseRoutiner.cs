/*
 * Lets Task results be handled in Unity's main loop. The TaskExt extensions pass a task and a
 * callback to ParseRoutiner.Instance, which starts a coroutine. That coroutine checks IsCompleted
 * once per frame and then calls the callback. CreateRoutiner builds a GameObject kept across scene
 * loads, and Awake hands the component to RegisterSingleton.
 */
using UnityEngine;
using System.Collections;
using System.Threading.Tasks;
using System;
using TorbeDor;

public static class TaskExt{

	public static void HandleWithUnity<T>(this Task<T> task, Action<Task<T>> callback)
	{
		ParseRoutiner.Instance.HandleThisTask(task, callback);
	}

	public static void HandleWithUnity(this Task task, Action<Task> callback)
	{
		ParseRoutiner.Instance.HandleThisTask(task, callback);
	}
}


public class ParseRoutiner : Singleton<ParseRoutiner> {

	private GameObject gameObject;

	void Awake()
	{
		RegisterSingleton(this);
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public static ParseRoutiner CreateRoutiner()
	{
		var go = new GameObject("ParseRoutiner");
		DontDestroyOnLoad(go);
		var routiner =  go.AddComponent<ParseRoutiner>();
		routiner.gameObject = go;
		return routiner;
	}


	public void HandleThisTask(Task t, Action<Task> callback)
	{
		StartCoroutine(HandleTaskNonGeneric(t, callback));
	}

	public void HandleThisTask<T>(Task<T> t, Action<Task<T>> callback)
	{
		StartCoroutine(HandleTask(t, callback));
	}

	IEnumerator HandleTaskNonGeneric(Task t, Action<Task> callback)
	{
		while (!t.IsCompleted)
		{
			yield return null;
		}
		// The callback also runs for faulted or cancelled tasks, because IsCompleted is true for
		// those, so it must check the task's state itself.
		if (callback != null)
		{
			callback.Invoke(t);
		}
	}

	IEnumerator HandleTask<T>(Task<T> t, Action<Task<T>> callback)
	{
		while (!t.IsCompleted)
		{
			yield return null;
		}
		if (callback != null)
		{
			callback.Invoke(t);
		}
	}
}
