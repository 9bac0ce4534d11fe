/*
 * First-encounter variant for a BossEnemy. After the same initialization, audio signal and wait,
 * it spawns the boss with its collider off, plays its intro and waits BossIntroWaitTime. Only then
 * does it start the timer, notify the UI, re-enable the collider and run the behaviour tree.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TorbeDor;

public class SpaceManHeroGuyEncounterActionAreaStateController : SMBossLevelFirstBossEncounterActionAreaStateController
{
    protected override IEnumerator FirstEncounterDelayedEnter()
    {
        yield return null;

        Initialize();

        {
            var sound = Singleton<ATManager>.Instance as GameplayAudioManager;
            if (sound)
            {
                sound.OnStartAction();
            }

        }

        yield return new WaitForSeconds(Constants.Gameplay.BossLevelFirstEncounterWaitTime);

        // The direct cast throws if the spawned enemy is not a BossEnemy.
        var boss = (BossEnemy)SpawnBoss();

        if (boss)
        {
            // turn off boss's collider
            boss.Collider.enabled = false;

            // play boss's intro cinamatic
            boss.PlayIntro();
            // The collider stays disabled during this wait, so the boss cannot be hit during its
            // intro.
            yield return new WaitForSeconds(boss.BossIntroWaitTime);

            StartTimingRoutine();
            InGameUIManager.Instance.NotifyActionAreaStart();
            boss.Collider.enabled = true;
            boss.RunBehaviourTree();
        }

    }
}
