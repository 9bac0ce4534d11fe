/*
 * Goal that is completed when the player reaches the navigation point matching NavID.
 */
using UnityEngine;

public class TutorialGoalNavPoint : GoalItem
{
	public int NavID;


	public override bool OnEventReceived(DalvarenMessageEvents.TutorialMessages msg) {
		if(msg is DalvarenMessageEvents.TutorialMessages.PlayerWentNavPointEvent) {
			DalvarenMessageEvents.TutorialMessages.PlayerWentNavPointEvent realMsg = msg as DalvarenMessageEvents.TutorialMessages.PlayerWentNavPointEvent;
			// A negative ID matches any goal: with NavID 3, events carrying 3 or -1 complete it,
			// while 2 does not.
			if (realMsg.NavPointID < 0 || realMsg.NavPointID == NavID) {
				return true;
			}
		}

		return false;
	}
}
