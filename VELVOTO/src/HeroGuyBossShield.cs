/*
 * A boss's shield that is thrown at the player along a sideways curve taking a fixed time, with
 * its visible mesh spinning, and then flown back to a return point. CurvedLaunchWithFixedDuration
 * sets the FlyingToTarget status and starts three coroutines: flight, proximity check and spin.
 * Whichever comes first among the flight ending, the player coming within range (which also stuns)
 * or a WeaponProjectile hit stops every coroutine and calls RetunToHeroGuy. That method resets the
 * visuals, turns off collision and flies the shield back over a set return time, after which the
 * status becomes Ready. Other code reads the status through ShieldStatus.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroGuyBossShield : BossProjectiles
{
    [SerializeField]
    private HeroGuyEnemy _heroGuyOwner;
    [SerializeField]
    private Transform _returnTransform;
    [SerializeField]
    private Collider _collider;
    [SerializeField]
    private GameObject _visibleGO;
    private Quaternion _visibleGODefaultLocalRotation;
    [SerializeField]
    private TrailRenderer _trailRenderer;

    /// <summary>
    /// Moves from FlyingToTarget to ReturningBack and then to Ready, across one launch and its
    /// return.
    /// </summary>
    private EHeroGuyShiledStatus _shieldStatus;

    public EHeroGuyShiledStatus ShieldStatus { get { return _shieldStatus; } }

    /// <summary>
    /// Does not call base.Awake, so unlike other boss projectiles the shield never launches itself
    /// on creation.
    /// </summary>
    protected override void Awake()
    {
        _triggeringDistance = Constants.Gameplay.HeroGuyTriggeringDistance;
        // Saved so the return can undo the launch tilt and the accumulated spin.
        _visibleGODefaultLocalRotation = _visibleGO.transform.localRotation;
        SwitchCollisionOff();
        _trailRenderer.enabled = false;
        ConfirmationTime = Constants.Gameplay.HeroGuyBossSHieldConfirmationTime;
    }

    private void OnTriggerEnter(Collider other)
    {
        WeaponProjectile weaponProjectile = other.gameObject.GetComponent<WeaponProjectile>();
        if (weaponProjectile != null)
        {
            // Collision is only switched on while the shield flies out, so a shot can only send it
            // back during that leg.
            StopAllCoroutines();
            RetunToHeroGuy();
        }
    }

    /// <summary>
    /// Snaps the shield onto the new parent at zero local offset and rotation.
    /// </summary>
    public void SetShieldParent(Transform parent)
    {
        _trailRenderer.enabled = false;
        transform.parent = parent;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }

    public void CurvedLaunchWithFixedDuration(Transform target, float flightDuration, float curveAngle = 45f)
    {
        _shieldStatus = EHeroGuyShiledStatus.FlyingToTarget;
        if (OnLaunch != null)
            OnLaunch();
        _target = target;
        // Tilts the mesh 10 degrees about its local x axis on each launch. RetunToHeroGuy restores
        // the saved rotation.
        _visibleGO.transform.Rotate(new Vector3(1f, 0f, 0f), 10f, Space.Self);
        // The shield also comes back when its flight ends away from a player who moved meanwhile.
        StartCoroutine(SimulateCurvedProjectileWithFixedTime(target, curveAngle, flightDuration, () =>
        {
            StopAllCoroutines();
            RetunToHeroGuy();
        }));
        StartCoroutine(PloximityCheckRoutine());
        StartCoroutine(SpinAroundLocalAxis(new Vector3(0f,0f,1f), 300f));
        // Collision turns on 0.25 s after launch, if still flying out, so shots in that window pass through.
        Invoke("SwitchCollisionOn", 0.25f);
        _trailRenderer.enabled = true;
    }

    /// <summary>
    /// Loops until StopAllCoroutines ends it. At 300 degrees per second it makes almost one turn
    /// per second.
    /// </summary>
    IEnumerator SpinAroundLocalAxis(Vector3 axis, float spinAngleDelta)
    {
        while (true)
        {
            _visibleGO.transform.Rotate(axis, spinAngleDelta * Time.deltaTime, Space.Self);
            yield return null;
        }
    }

    private IEnumerator PloximityCheckRoutine()
    {
        while (Vector3.Distance(_target.position, transform.position) > _triggeringDistance)
        {
            yield return null;
        }

        StopAllCoroutines();
        BaseBehaviourSingleton<PlayerController>.Instance.StunPlayer(2);
        RetunToHeroGuy();
    }

    private void RetunToHeroGuy()
    {      
        _trailRenderer.enabled = false;
        _visibleGO.transform.localRotation = _visibleGODefaultLocalRotation;
        SwitchCollisionOff();
        _shieldStatus = EHeroGuyShiledStatus.ReturningBack;
        // Returns along a nearly straight curve, with an angle of 1, over the set return time. It
        // starts after the StopAllCoroutines calls in the callers, so it is not cancelled by them.
        StartCoroutine(SimulateCurvedProjectileWithFixedTime(_returnTransform, 1f, Constants.Gameplay.HeroGuyShieldReturnTime, () =>
        {
            _shieldStatus= EHeroGuyShiledStatus.Ready;
            // The shield is kept for reuse unless its owner is both dead and in the final phase.
            if (_heroGuyOwner.IsDead&& _heroGuyOwner.IsInFinalPhase)
                Destroy(gameObject);
        }));
    }

    private void SwitchCollisionOn()
    {
        // Guard for the delayed Invoke, so the shield does not regain collision if it is already
        // on its way back.
        if (_shieldStatus == EHeroGuyShiledStatus.FlyingToTarget)
            _collider.enabled = true;
    }
    private void SwitchCollisionOff()
    {
        _collider.enabled = false;
    }

    protected IEnumerator SimulateCurvedProjectileWithFixedTime(Transform target, float curveAngle, float desiredFlightDuration = 5f, System.Action OnFlightEnd = null)
    {
        float targetDistance = Vector3.Distance(transform.position, target.position);
        Debug.LogWarning("target distance " + targetDistance);
        // Unlike the base version, gravity does not enter this speed.
        float projectileVelocity = targetDistance / Mathf.Sin(2 * Mathf.Abs(curveAngle) * Mathf.Deg2Rad);
        Debug.LogWarning("Gravity " + _gravity);
        Debug.LogWarning("projectile velocity " + projectileVelocity);
        float Vx = Mathf.Sqrt(projectileVelocity) * Mathf.Cos(Mathf.Abs(curveAngle) * Mathf.Deg2Rad);

        float Vy = Mathf.Sqrt(projectileVelocity) * Mathf.Sin(Mathf.Abs(curveAngle) * Mathf.Deg2Rad);
        float flightDuration = targetDistance / Vx;

        transform.rotation = Quaternion.LookRotation(target.position - transform.position);



        Debug.LogWarning("Vx " + Vx);
        Debug.LogWarning("flight duration " + flightDuration);

        float elapseTime = 0;
        // Scales the forward step and the elapsed time so the loop lasts about
        // desiredFlightDuration seconds while still covering the full distance. For example,
        // distance 9 and angle 45 give Vx of about 2.12 and a natural duration of about 4.24 s. A
        // desired duration of 2 gives a factor of about 2.12, and 2.12 × 2.12 × 2 s covers about 9
        // units.
        float speedCoeficient = flightDuration / desiredFlightDuration;
        while (elapseTime < flightDuration)
        {
            // The sideways part falls off linearly with the scaled elapsed time, and curveAngle's
            // sign chooses the side.
            Vector3 step = new Vector3(Mathf.Sign(curveAngle) * (Vy - elapseTime)* Time.fixedDeltaTime, 0
                , Vx * Time.fixedDeltaTime*speedCoeficient);
            Vector3 newPos = transform.TransformDirection(step) + transform.position;            
            _rigidBody.MovePosition(newPos);
            elapseTime += Time.fixedDeltaTime*speedCoeficient;
            yield return new WaitForFixedUpdate();

        }
        if (OnFlightEnd != null)
            OnFlightEnd();
    }
}
