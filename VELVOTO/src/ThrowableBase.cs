/*
 * Base for thrown interactable objects that fly a rigidbody to a target along a parabola with a
 * gravity of 3. A launch method fires OnLaunch, stores the target and starts a coroutine that
 * computes speed and flight time once from distance and angle. The object first turns to face the
 * target, then each physics step moves it by a local-space step converted to world space with
 * MovePosition. The ballistic coroutine arcs along local y; the curved one bends the same arc
 * sideways along local x.
 */
using System;
using System.Collections;
using UnityEngine;

public class ThrowableBase : InteractableObject
{
    /// <summary>
    /// Kept for subclasses; the flight coroutines use their own target argument.
    /// </summary>
    protected Transform _target;
    /// <summary>
    /// Invoked before each launch when a subclass has assigned it.
    /// </summary>
    protected Action OnLaunch;

    [SerializeField] protected Rigidbody _rigidBody;

    /// <summary>
    /// Acceleration in units per second squared for both arc shapes.
    /// </summary>
    protected float _gravity = 3f;
    
    public virtual void BallisticLaunch(Transform target, float ballisticAngle = 45f)
    {
        if (OnLaunch != null)
            OnLaunch();
        
        _target = target;

        StartCoroutine(SimulateBallisticProjectile(target, ballisticAngle));
    }

    public virtual void CurvedLaunch(Transform target, float curveAngle = 45f)
    {
        if (OnLaunch != null)
            OnLaunch();
        
        _target = target;

        StartCoroutine(SimulateCurvedProjectile(target, curveAngle));
    }

    public virtual IEnumerator SimulateCurvedProjectile(Transform target, float curveAngle)
    {
        float targetDistance = Vector3.Distance(transform.position, target.position);

        // Solves range = v² · sin(2θ) / g for v², so this holds the squared speed and the next
        // lines take its root. Example: distance 10 at 45° gives 10 · 3 / 1 = 30, a speed of about
        // 5.48, Vx and Vy about 3.87 each. The angle must lie strictly between 0 and 90 for the
        // sine to be positive.
        float projectileVelocity = targetDistance / (Mathf.Sin(2 * curveAngle * Mathf.Deg2Rad) / _gravity);

        float Vx = Mathf.Sqrt(projectileVelocity) * Mathf.Cos(curveAngle * Mathf.Deg2Rad);
        float Vy = Mathf.Sqrt(projectileVelocity) * Mathf.Sin(curveAngle * Mathf.Deg2Rad);

        // Flight ends by elapsed time alone, not on contact: 10 / 3.87 is about 2.58 seconds.
        float flightDuration = targetDistance / Vx;

        // Points local z at the target once; every later step is read in this fixed frame.
        transform.rotation = Quaternion.LookRotation(target.position - transform.position);

        float elapseTime = 0;

        while (elapseTime < flightDuration)
        {
            // The sideways speed falls linearly from Vy, so the object drifts along local x and
            // returns to zero offset at 2 · Vy / g, which for 45° equals the flight duration (2 ·
            // 3.87 / 3 ≈ 2.58 s).
            Vector3 step = new Vector3((Vy - _gravity * elapseTime) * Time.fixedDeltaTime, 0, Vx * Time.fixedDeltaTime);

            Vector3 newPos =  transform.TransformDirection(step) + transform.position;

            _rigidBody.MovePosition(newPos);

            // One step per physics step, so the clock advances by the same fixedDeltaTime as the
            // step, whatever the frame time and time scale.
            elapseTime += Time.fixedDeltaTime;

            yield return new WaitForFixedUpdate();
        }
    }

    protected virtual IEnumerator SimulateBallisticProjectile(Transform target,float ballisticAngle)
    {
        float targetDistance = Vector3.Distance(transform.position, target.position);

        float projectileVelocity = targetDistance / (Mathf.Sin(2 * ballisticAngle * Mathf.Deg2Rad) / _gravity);
        
        float Vx = Mathf.Sqrt(projectileVelocity) * Mathf.Cos(ballisticAngle * Mathf.Deg2Rad);
        float Vy = Mathf.Sqrt(projectileVelocity) * Mathf.Sin(ballisticAngle * Mathf.Deg2Rad);

        float flightDuration = targetDistance / Vx;

        transform.rotation = Quaternion.LookRotation(target.position - transform.position);

        float elapseTime = 0;

        while (elapseTime < flightDuration)
        {
            // The same speed profile on local y gives a rise and a fall back to the starting local
            // height while z advances at a constant Vx.
            Vector3 step = new Vector3(0, (Vy - _gravity * elapseTime) * Time.fixedDeltaTime, Vx * Time.fixedDeltaTime);

            Vector3 newPos = transform.TransformDirection(step) + transform.position;

            _rigidBody.MovePosition(newPos);

            elapseTime += Time.fixedDeltaTime;

            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// Destroys the whole GameObject, not only this component.
    /// </summary>
    protected void DestroyObject(){
        Destroy(gameObject);
    }
}
