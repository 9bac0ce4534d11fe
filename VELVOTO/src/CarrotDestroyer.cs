/*
 * Removes this object once a chosen enemy dies: it listens for tutorial messages and, when an
 * EnemyDyingEvent names the enemy set in the Inspector, destroys its own GameObject.
 */
using UnityEngine;

public class CarrotDestroyer : BaseBehaviour
{
	[SerializeField]
	private EnemyBase _targetEnemy;

	public override void SubscribeForDalvarenMessages() {
		base.SubscribeForDalvarenMessages();

		DalvarenMessage.Subscribe<DalvarenMessageEvents.TutorialMessages>(DestroyOnReceivedEvent);
	}

	public override void UnsubscribeFromDalvarenMessages() {
		base.UnsubscribeFromDalvarenMessages();

		DalvarenMessage.Unsubscribe<DalvarenMessageEvents.TutorialMessages>(DestroyOnReceivedEvent);
	}

	private void DestroyOnReceivedEvent(DalvarenMessage msg) {
		if (msg is DalvarenMessageEvents.TutorialMessages.EnemyDyingEvent) {
			DalvarenMessageEvents.TutorialMessages.EnemyDyingEvent msgReal = msg as DalvarenMessageEvents.TutorialMessages.EnemyDyingEvent;
			// This is a reference comparison, so only the exact assigned enemy instance triggers
			// destruction and other enemies' deaths are ignored.
			if (msgReal.Enemy == _targetEnemy) {
				Destroy(gameObject);
			}
		}
	}
}
