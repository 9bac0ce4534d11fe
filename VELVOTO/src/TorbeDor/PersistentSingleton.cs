using UnityEngine; 
 
namespace TorbeDor 
{ 
/// Inherit from this base class to create a singleton that persists between scenes. e.g. tension manager, score manager, etc... 
/// To use, call PersistentSingleton<YOURCLASSNAME>.Instance.YOURPUBLICMETHOD(); 
public abstract class PersistentSingleton<T> : MonoBehaviour where T: MonoBehaviour { 
 
	private static T _instance; 
	private static object _lock = new object(); 
	private static bool _applicationIsQuitting = false; 

	protected PersistentSingleton() {} 
 
	/// <summary>
	/// Returns null once the registered instance has been destroyed. Otherwise it finds an existing
	/// component in the scene or creates one on a new GameObject, and keeps it across scene loads.
	/// </summary>
	public static T Instance 
	{ 
		get 
		{ 
			if(_applicationIsQuitting) { 
				Debug.LogWarning("[Singleton] Instance '"+ typeof(T) +"' already destroyed on application quit." + "Won't create again - returning null."); 
				return null; 
			} 
			// The lock only serialises lookup; the Unity calls inside must still come from the
			// main thread.
			lock(_lock) { 
				if(_instance == null) { 
					_instance = FindObjectOfType(typeof(T)) as T; 
					if ( FindObjectsOfType(typeof(T)).Length > 1 ) 
					{ 
						Debug.LogError("[Singleton] More than one persistent singleton instance of " + typeof(T) + " in the scene. Something's not right, there should be just one instance. Keeping the first, destroying the others."); 
						foreach (T element in FindObjectsOfType(typeof(T))) 
						{ 
							Debug.Log (element);
							if (element != _instance) 
								Destroy(element); 
						} 
						return _instance; 
					} 
 
					if(_instance == null) { 
						GameObject singleton = new GameObject(); 
						_instance = singleton.AddComponent<T>(); 
						DontDestroyOnLoad(singleton); 
						singleton.name = "(singleton) "+ typeof(T).ToString(); 
					} else { 
						// if an instance was already there, we make sure we won't destroy it on next level load 
						DontDestroyOnLoad(_instance.transform.root.gameObject); 
					} 
				} 
				return _instance; 
			} 
		} 
	} 
	 
	public virtual void Awake() 
	{ 
		// A second copy that wakes while an instance is registered removes its whole GameObject,
		// not just this component.
		if ((_instance != null) && (_instance != this)) 
		{ 
			// if an instance of this singleton already exist, we destroy it. 
			DestroyImmediate(this.gameObject); 
		} 
	} 
	 
	public virtual void OnDestroy() 
	{ 
		// Only the registered instance sets the flag, so destroying a rejected duplicate does not
		// block later lookups.
		if (this == _instance) 
		{ 
			_applicationIsQuitting = true; 
		} 
	} 
	 
	/// <summary> 
	/// Resets the instance 
	/// </summary> 
	public static void ResetInstance() 
	{ 
		_instance = null; 
	} 
} 
 
}
