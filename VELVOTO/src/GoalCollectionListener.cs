/*
 * Tracks a set of tutorial goals and fires completion callbacks when all are met. Each incoming
 * tutorial message is offered to every remaining goal, and a goal that reports true is dropped
 * from the list. Once the list is empty, the UnityEvent runs, then the plain Action, and the
 * component disables itself. A static counter tracks how many listeners are enabled, so other
 * components can skip dispatching when there are none.
 */
using UnityEngine;
using UnityEngine.Events;

using System;
using System.Collections.Generic;

public class GoalCollectionListener : BaseBehaviour
{
	public List<GoalItem> Goals = new List<GoalItem>();

	public UnityEvent OnCompletedEvent;

	public System.Action OnCompletedAction;

	/// <summary>
	/// Incremented in OnEnable and decremented in OnDisable, so it equals the number of currently
	/// enabled listeners.
	/// </summary>
	public static int ActiveListeners = 0;

	public override void OnEnable() {
		base.OnEnable ();
		ActiveListeners++;
	}

	public override void OnDisable() {
		base.OnDisable ();
		ActiveListeners--;
	}

	public virtual void Awake() {
		// Tell items we are running on that we have got em.
		foreach (var goalItem in Goals) {
			goalItem.AssignGroup (this);
		}
	}

	public override void SubscribeForDalvarenMessages() {
		base.SubscribeForDalvarenMessages();

		DalvarenMessage.Subscribe<DalvarenMessageEvents.TutorialMessages>(OnReceiveMessage);
	}

	public override void UnsubscribeFromDalvarenMessages() {
		base.UnsubscribeFromDalvarenMessages();

		DalvarenMessage.Unsubscribe<DalvarenMessageEvents.TutorialMessages>(OnReceiveMessage);
	}

	private void OnReceiveMessage(DalvarenMessage msg) {
		if (msg is DalvarenMessageEvents.TutorialMessages) {
			DalvarenMessageEvents.TutorialMessages tutMessage = msg as DalvarenMessageEvents.TutorialMessages;
			// Completed goals are collected first and removed afterwards, because removing from
			// Goals inside the foreach would throw an InvalidOperationException.
			List<GoalItem> toBeRemoved = new List<GoalItem>();
			// Test if it hits one.
			foreach (var goalItem in Goals) {
				if (goalItem.OnEventReceived (tutMessage) == true) {
					toBeRemoved.Add (goalItem);
				}
			}

			// Remove completed items.
			foreach (var item in toBeRemoved) {
				Goals.Remove (item);
			}

			// If Goals starts empty, the first tutorial message of any kind completes the
			// listener.
			if (Goals.Count == 0) {
				OnCompletedEvent.Invoke ();

				if (OnCompletedAction != null)
					OnCompletedAction ();

				// Disabling runs OnDisable, which lowers ActiveListeners.
				this.enabled = false;
			}
		}
	}

	[ContextMenu("Add NavPoint goal")]
	private void AddNavPointGoal() {
		Goals.Add(ScriptableObject.CreateInstance<TutorialGoalNavPoint> ());
	}

	[ContextMenu("Add KillCount goal")]
	private void AddKillCountGoal() {
		Goals.Add(ScriptableObject.CreateInstance<TutorialGoalKillCount> ());
	}

	[ContextMenu("Add Interact goal")]
	private void AddInteractGoal() {
		Goals.Add(ScriptableObject.CreateInstance<TutorialGoalInteractWith> ());
	}

	[ContextMenu("Add GOEnabled goal")]
	private void AddGOEnableGoal() {
		Goals.Add(ScriptableObject.CreateInstance<TutorialGoalGameObjectEnabled> ());
	}

}
