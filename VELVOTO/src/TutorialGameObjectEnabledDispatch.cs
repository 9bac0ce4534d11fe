/*
 * When enabled, announces its GameObject to tutorial goal listeners. If no listener is enabled, it
 * removes this component, so later enables send nothing.
 */
using UnityEngine;

public class TutorialGameObjectEnabledDispatch : MonoBehaviour {

	void OnEnable () {
		// if there is an active listener
		if (GoalCollectionListener.ActiveListeners > 0) {
			DalvarenMessage.Dispatch<DalvarenMessageEvents.TutorialMessages> (new DalvarenMessageEvents.TutorialMessages.GameObjectEnabled (gameObject));
		} else {
			Destroy (this);
		}

	}

}
