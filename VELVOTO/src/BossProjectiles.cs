/*
 * An abstract boss projectile that launches itself at the player's transform as soon as it
 * awakens. It then moves along a computed arc once per physics step until its flight time runs
 * out. CurvedLaunch raises OnLaunch, stores the target and starts SimulateCurvedProjectile, which
 * can run a callback when the flight ends. The arc bends sideways in the projectile's local x axis
 * rather than up and down.
 */
using System.Collections;
using UnityEngine;
using System;

public abstract class BossProjectiles : ThrowableBase
{
    /// <summary>
    /// Distance at which subclasses treat the target as reached; they replace this default in their
    /// own Awake.
    /// </summary>
    protected float _triggeringDistance = 2f;

    public override void CurvedLaunch(Transform target, float curveAngle = 45f)
    {
        if (OnLaunch != null)
            OnLaunch();

        _target = target;
        StartCoroutine(SimulateCurvedProjectile(target, curveAngle));
    }

    protected virtual void Awake()
    {
        // Subclasses that override Awake must call this base version, or the automatic launch at
        // the player does not happen.
        CurvedLaunch(BaseBehaviourSingleton<PlayerController>.Instance.transform,0f);
    }

    protected virtual IEnumerator SimulateCurvedProjectile(Transform target, float curveAngle, Action OnFlightEnd = null)
    {
        float targetDistance = Vector3.Distance(transform.position, target.position);
        Debug.LogWarning("target distance " + targetDistance);
        // Solves the range formula for squared speed, which is why Vx and Vy take its square root.
        // For example, distance 10, gravity 9.8 and angle 45 give 98, so both Vx and Vy are about
        // 7.0 and the flight takes about 1.43 s.
        float projectileVelocity = targetDistance / (Mathf.Sin(2 * Mathf.Abs(curveAngle) * Mathf.Deg2Rad) / _gravity);
        Debug.LogWarning("Gravity " + _gravity);
        Debug.LogWarning("projectile velocity " + projectileVelocity);
        float Vx = Mathf.Sqrt(projectileVelocity) * Mathf.Cos(Mathf.Abs(curveAngle) * Mathf.Deg2Rad);

        float Vy = Mathf.Sqrt(projectileVelocity) * Mathf.Sin(Mathf.Abs(curveAngle) * Mathf.Deg2Rad);
        float flightDuration = targetDistance / Vx;

        // Points local z at the target, so the z part of each step below carries the projectile
        // forward.
        transform.rotation = Quaternion.LookRotation(target.position - transform.position);

        Debug.LogWarning("Vx " + Vx);
        Debug.LogWarning("flight duration " + flightDuration);

        float elapseTime = 0;
        float deltaPositionY = target.position.y - transform.position.y;
        while (elapseTime<flightDuration)
        {            
            // The sideways part shrinks as time passes and then reverses, which bends the path.
            // The sign of curveAngle picks the side.
            Vector3 step = new Vector3(Mathf.Sign(curveAngle) * (Vy - _gravity * elapseTime) * Time.fixedDeltaTime, 0
                , Vx * Time.fixedDeltaTime);
            Vector3 newPos = transform.TransformDirection(step) + transform.position;
            _rigidBody.MovePosition(newPos);
            elapseTime += Time.fixedDeltaTime;
            yield return new WaitForFixedUpdate();
                
        }
        if (OnFlightEnd != null)
            OnFlightEnd();
    }
    

}
