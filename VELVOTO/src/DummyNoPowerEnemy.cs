/*
 * Handles death for a tutorial dummy enemy: on the first Die call it announces the death as a
 * tutorial message, shuts down collisions and behaviours, starts its rotation animation and
 * schedules removal of its controlled body.
 */
using UnityEngine;

public class DummyNoPowerEnemy : EnemyBase
{
	[SerializeField]
	SimpleRotatorCurved _animScript;

	public override void Die(){
		// The _bDied flag turns later calls into no-ops, so the death message is dispatched only
		// once.
		if (!_bDied) {
			_bDied = true;
			DalvarenMessage.Dispatch<DalvarenMessageEvents.TutorialMessages> (new DalvarenMessageEvents.TutorialMessages.EnemyDyingEvent (this));

			healthPoints = 0;
			if(_behaviourTreeInstance != null)
				_behaviourTreeInstance.Completed = true;

			_collider.enabled = false;

			_animScript.enabled = true;

			BehavioursBase[] behaviour = GetComponents<BehavioursBase>();
			foreach(BehavioursBase beh in behaviour){
				beh.StopAllCoroutines();
				beh.OnActorDie();
			}

			// destroy controlled body after 5 seconds if dead
			Invoke (() => {
				Destroy (controlledBody);
			}, Constants.Gameplay.EnemyDeathDestroyTime);
			
		}
	}
}
