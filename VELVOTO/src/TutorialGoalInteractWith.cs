/*
 * Goal that is completed by activating interactables. In Any mode one activation of a listed
 * target is enough; in All mode each activated target is struck off Targets until none remain.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialGoalInteractWith : GoalItem
{
	public enum EGoalType
	{
		Any,
		All
	}
	public EGoalType InteractType;

	public List<BaseInteractableObject> Targets;

	public override bool OnEventReceived(DalvarenMessageEvents.TutorialMessages msg) {
		if (msg is DalvarenMessageEvents.TutorialMessages.InteractableActivated) {
			DalvarenMessageEvents.TutorialMessages.InteractableActivated realMsg = msg as DalvarenMessageEvents.TutorialMessages.InteractableActivated;
			if (InteractType == EGoalType.Any) {
				foreach (var targ in Targets) {
					if (realMsg.Interactable == targ) {
						return true;
					}
				}
			}
			else {
				// Example: with Targets [A, B], activating A leaves [B] and returns false, then
				// activating B empties the list and returns true. An All goal that starts with an
				// empty list completes on any activation message.
				var toRemove = new List<BaseInteractableObject>();
				foreach (var targ in Targets) {
					if (realMsg.Interactable == targ) {
						toRemove.Add (targ);
					}
				}

				foreach (var remo in toRemove) {
					Targets.Remove (remo);
				}

				if (Targets.Count == 0) {
					return true;
				}
			}
		}
		return false;
	}
}
