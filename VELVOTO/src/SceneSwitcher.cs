using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI; // NOTE: for BUTTONS

public class SceneSwitcher : BaseBehaviour {

	// number of scenes added after the main ones in build settings.
	public int numberOfRigScenes = 2;

	public void LoadNextScene(){
		Debug.Log("Loaded level id");
		// The last numberOfRigScenes build scenes are left out of the cycle, and the step wraps to
		// scene 0 after the last main scene.
		if(SceneManager.GetActiveScene().buildIndex < SceneManager.sceneCountInBuildSettings - numberOfRigScenes - 1){  // NOTE: Amount of extra scenes added to account for 
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1);
		} else {
			SceneManager.LoadScene(0);
		}
	}

	public void LoadPreviousScene(){
		if(SceneManager.GetActiveScene().buildIndex > 0){
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex-1);
		} else{
			// Going back from scene 0 wraps to the last main scene and skips the rig scenes.
			SceneManager.LoadScene(SceneManager.sceneCountInBuildSettings - numberOfRigScenes -1);
		}
	}
}
