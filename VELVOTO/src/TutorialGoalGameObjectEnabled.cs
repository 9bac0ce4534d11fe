/*
 * Goal that is completed when a listed target GameObject is enabled. On a GameObjectEnabled
 * message that matches a target by reference, it invokes OnMatchEvent with that object and reports
 * done.
 */
using UnityEngine;

public class TutorialGoalGameObjectEnabled : GoalItem
{
	/// <summary>
	/// A concrete subclass is needed so the one-argument UnityEvent can be serialized and shown in
	/// the Inspector.
	/// </summary>
	[System.Serializable]
	public class UnityEventGameObject : UnityEngine.Events.UnityEvent<GameObject> {
	}

	public GameObject[] Targets;
	public UnityEventGameObject OnMatchEvent;

	public override bool OnEventReceived(DalvarenMessageEvents.TutorialMessages message) {
		if (message is DalvarenMessageEvents.TutorialMessages.GameObjectEnabled) {
			DalvarenMessageEvents.TutorialMessages.GameObjectEnabled messageReal = message as DalvarenMessageEvents.TutorialMessages.GameObjectEnabled;
			foreach (GameObject targ in Targets) {
				if (messageReal.Target == targ) {
					OnMatchEvent.Invoke (messageReal.Target);
					return true;
				}
			}

		}

		return false;
	}
}
