/*
 * Goal that is completed after Count deaths of any enemies. Each EnemyDyingEvent increments
 * _current, and the goal reports done when the count is reached exactly.
 */
using UnityEngine;

public class TutorialGoalKillCount : GoalItem
{

	public override bool OnEventReceived(DalvarenMessageEvents.TutorialMessages msg) {
		if (msg is DalvarenMessageEvents.TutorialMessages.EnemyDyingEvent) {
			if (++_current == Count) {
				// Hit him.
				return true;
			}
		}
		return false;
	}

	private int _current = 0;
	public int Count = 1;
}
