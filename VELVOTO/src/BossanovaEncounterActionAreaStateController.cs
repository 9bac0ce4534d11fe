/*
 * Opens a boss level's first encounter with a scripted door break. After one frame it initializes,
 * finds the door controller and plays the battle-start stinger if the audio manager is a
 * GameplayAudioManager. It then waits one second and spawns the boss. The boss runs to the door's
 * destination and plays its DestroyDoor trigger. The door callback it was given destroys the door,
 * and only then does the fight start: the timer begins, the UI is told the action area has
 * started, and the boss runs its behaviour tree.
 */
using UnityEngine;
using System.Collections;
using TorbeDor;

public class BossanovaEncounterActionAreaStateController : SMBossLevelFirstBossEncounterActionAreaStateController
{
    private BossLevelDoorController _doorController;
	private MovementBehaviours _bossMovementBhv;

    protected override void Initialize()
    {
        base.Initialize();
        _doorController = Constants.Scene.GetHelperInContent<BossLevelDoorController>();
    }

    protected override IEnumerator FirstEncounterDelayedEnter()
    {
        yield return null;
        Initialize();

        //Plays dynamic musical stinger for the start of battle
		var gameplayAudioManager = ATManager.Instance as GameplayAudioManager;
		if(gameplayAudioManager)
		{
			gameplayAudioManager.OnStartAction();
		}

        yield return new WaitForSeconds(1);
        // The explicit cast throws if SpawnBoss returns a different enemy type; a null result
        // skips the whole sequence.
        BossanovaEnemy bossanovaEnemy  = (BossanovaEnemy)SpawnBoss();
        if(bossanovaEnemy)
        {
			_bossMovementBhv = bossanovaEnemy.GetComponent<MovementBehaviours>();
			if(_bossMovementBhv)
			{
				// The nested callbacks fix the order: arrival at the door, then the door break,
				// then the timer, UI notice and AI. Nothing starts early.
				_bossMovementBhv.RunToASetPosition(_doorController.Destination.position, () => 
				{
					bossanovaEnemy.SetDestroyDoorCallback(() => 
					{
						_doorController.DestroyDoor(()=>
						{
							StartTimingRoutine();
							InGameUIManager.Instance.NotifyActionAreaStart();
							bossanovaEnemy.RunBehaviourTree();
						});
					});
				
					bossanovaEnemy._characterAnimator.SetTrigger("DestroyDoor");
				});
			}
        }
    }
}
