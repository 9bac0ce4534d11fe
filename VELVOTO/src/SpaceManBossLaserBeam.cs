/*
 * A boss beam that loads its triggering distance and gravity from constants before the base Awake
 * launches it at the player. The launch also starts a proximity check that, once the player is
 * within range, stops all coroutines, stuns the player and destroys the beam.
 */
using System.Collections;
using UnityEngine;
using TorbeDor;

public class SpaceManBossLaserBeam : BossProjectiles
{
    protected virtual void Awake()
    {
        _triggeringDistance = Constants.Gameplay.SpaceManBeamTriggeringDistance;
        _gravity = Constants.Gameplay.SpaceManBeamGravity;
        // Must come after the constants are set, because the launch reads _gravity. The base calls
        // CurvedLaunch, which reaches the override below and so starts the proximity check too.
        base.Awake();
    }

    public override void CurvedLaunch(Transform target,float curveAngle=45f)
    {
        base.CurvedLaunch(target,curveAngle);
        StartCoroutine(PloximityCheckRoutine());
    }

    private IEnumerator PloximityCheckRoutine()
    {
        while(Vector3.Distance(_target.position, transform.position)>_triggeringDistance)
        {
            yield return null;
        }
        StopAllCoroutines();
        BaseBehaviourSingleton<PlayerController>.Instance.StunPlayer(Constants.Gameplay.StunBySpaceManBeam);
        DestroyObject();
    }

}
