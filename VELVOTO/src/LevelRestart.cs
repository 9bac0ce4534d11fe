using UnityEngine;

public class LevelRestart : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}

}
