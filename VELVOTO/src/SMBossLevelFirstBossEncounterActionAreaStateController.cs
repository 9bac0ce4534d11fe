/*
 * Boss encounter for an action area. On state entry it waits a frame, initializes the area,
 * signals the gameplay audio manager and waits a configured time. It then spawns the boss from the
 * first entry of the first wave. If a boss comes back, it starts the area timer, notifies the UI
 * and starts the boss's behaviour tree.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TorbeDor;

public class SMBossLevelFirstBossEncounterActionAreaStateController : GameplayActionAreaStateController
{
    protected override void OnGamepalyStateEnter()
    {
        _delayedEnterRoutine = StartCoroutine(FirstEncounterDelayedEnter());
    }

    protected virtual IEnumerator FirstEncounterDelayedEnter()
    {
        yield return null;
        
        Initialize();

        {
            // The as-cast gives null when the manager is not a GameplayAudioManager, which skips
            // the call.
            var sound = Singleton<ATManager>.Instance as GameplayAudioManager;
            if (sound)
            {
                sound.OnStartAction();
            }

        }

        yield return new WaitForSeconds(Constants.Gameplay.BossLevelFirstEncounterWaitTime);

        // The direct cast throws if the spawned enemy is not a BossanovaEnemy, so the check below
        // guards only a null result.
        var boss = (BossanovaEnemy)SpawnBoss();

        if (boss)
        {
            StartTimingRoutine();
            InGameUIManager.Instance.NotifyActionAreaStart();
            boss.RunBehaviourTree();
        }

    }

    protected EnemyBase SpawnBoss()
    {
        // Reads only entry 0 of wave 0. Its IDs index the wave's prefab, waypoint set, spawn
        // transform and shooting position lists.
        WaveInformation wave = _currentArea.Waves[0];
        int enemyType = wave._lut[0].prefabID;
        int waypointSetID = wave._lut[0].waypoitSetID;
        int transformID = wave._lut[0].transformID;
        int shootingPositionID = wave._lut[0].shootingPositionID;
        return SpawnEnemy(wave._spawnTransforms[transformID], wave._waypointSets[waypointSetID], wave._enemyPrefabs[enemyType], wave._shootingPositions[shootingPositionID]);
    }
}
