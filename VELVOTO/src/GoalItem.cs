using UnityEngine;

public abstract class GoalItem : ScriptableObject
{
	/// <summary>
	/// Set by the owning listener in Awake.
	/// </summary>
	private GoalCollectionListener _collectionGroup;

	// Hits when the goal gets his event hit.
	public abstract bool OnEventReceived(DalvarenMessageEvents.TutorialMessages message);

	public void AssignGroup(GoalCollectionListener parent) {
		_collectionGroup = parent;
	}
}
