/*
 * Throws the shield at one target or at a chain of targets, then flies it back to
 * _diskReturnLookup. A release saves the shield's local transform and unparents it, keeping its
 * world pose. It then starts a coroutine that moves shieldProjectile's rigidbody one leg at a
 * time, and ReturnToHeroGuy starts the way back. ShieldStatus goes from FlyingToTarget to
 * ReturningBack and then to Ready. Outbound legs are timed with Time.realtimeSinceStartup, while
 * the return steps per frame or per physics update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShieldController : WeaponController
{
    private Vector3 _source;

    private Quaternion _sourceRotation;

    private Quaternion _targetRotation;

    private Vector3 _target;

    private float _startTime;

    private float _length;

    /// <summary>
    /// Is -1 outside a straight leg; AdvanceProjectile sets it to that leg's duration, and both
    /// release paths reset it to -1.
    /// </summary>
    private float _throwTime = -1f;

    private Vector3 _throwForceDirection;

    private int _pathsCount;

    private Vector3 _originalPos;

    private Quaternion _originalRot;

    private Vector3 _originalScale;

    private EHeroGuyShiledStatus _shieldStatus;

    public ShieldProjectile shieldProjectile;

    [SerializeField]
    private Transform _diskFlyingLookup;

    [SerializeField]
    private Transform _diskReturnLookup;

    [SerializeField]
    private BoxCollider _shieldCollider;

    /// <summary>
    /// Cleared at the start of each release, then given one normalized direction for each leg
    /// flown, in order.
    /// </summary>
    public Queue<Vector3> ThrowForcesDirections = new Queue<Vector3>();
    private BaseInteractableObject[] _flyingDestinations = new BaseInteractableObject[3];

    /// <summary>
    /// Units per second: a leg lasts distance / movementSpeed seconds.
    /// </summary>
    protected float movementSpeed = Constants.Gameplay.DiskMovementSpeed;
    protected int damage = Constants.Gameplay.DiskDamage; // because a throw is one point, a hit is always enough to deal deadly damage, even to closest boss

    BaseInteractableObject _mainTarget;

    protected float SpinSpeed = Constants.Gameplay.DiskSpinSpeed;

    public EHeroGuyShiledStatus ShieldStatus
    {
        get { return this._shieldStatus; }
    }

    public float ThrowingTime
    {
        get { return this._throwTime; }
    }

    /// <summary>
    /// A null target starts no throw; VRTargetingManager is asked to search for interactables
    /// instead.
    /// </summary>
    public void ReleaseProjectile(BaseInteractableObject target)
    {
        if (target == null)
        {
            TorbeDor.Singleton<VRTargetingManager>.Instance.ActivateInteractibleSearch();
            return;
        }
        _mainTarget = target;

        this._originalParent = transform.parent;
        this._originalPos = transform.localPosition;
        this._originalRot = transform.localRotation;
        this._originalScale = transform.localScale;
        transform.SetParent(null, true);

        _throwTime = -1f;

        StartCoroutine(ReleaseProjectileForwardAndBack());
    }

    IEnumerator ReleaseProjectileForwardAndBack()
    {
        this._shieldStatus = EHeroGuyShiledStatus.FlyingToTarget;

        ThrowForcesDirections.Clear();
		
        var curPos = transform.position;

        // The hit effect plays only after the whole outbound leg has finished.
        yield return StartCoroutine(AdvanceProjectileToTargetInteractable(curPos, _mainTarget, transform.localRotation, _diskFlyingLookup.localRotation));
        TorbeDor.Singleton<ATManager>.Instance.PlayHit(transform.position);

        ReturnToHeroGuy();
        _throwTime = -1f;
    }

    /// <summary>
    /// A null or destroyed target ends the leg at once. The duration is recomputed every frame from
    /// the target's current position, so the shield follows a moving target. For example, distance
    /// 10 at speed 20 gives 0.5 s, and at 0.25 s the lerp is halfway. If the target moves to 12
    /// away, the duration grows to 0.6 s. Real time is used, so Time.timeScale doesn't change the
    /// flight.
    /// </summary>
    IEnumerator AdvanceProjectileToTargetInteractable(Vector3 start, BaseInteractableObject dest, Quaternion startRot, Quaternion destRot)
    {
        if (dest == null || dest.gameObject == null)
            yield break;

        _throwForceDirection = (dest.ShootingTargetPosition - start).normalized;
        ThrowForcesDirections.Enqueue(_throwForceDirection);
		
        // let's ignore inital frame
        float startTime = Time.realtimeSinceStartup;
        float hitTime = startTime + (dest.ShootingTargetPosition - start).magnitude / movementSpeed;
		
        float rotAlpha = 0f;

        shieldProjectile.RigidBody.MovePosition(start);

        // Keeps the last known position, so a target destroyed mid-flight still leaves a point to
        // finish toward.
        Vector3 cachedTargetPosition = dest.ShootingTargetPosition;

        while (Time.realtimeSinceStartup < hitTime)
        {
            if (dest != null && dest.gameObject != null)
                cachedTargetPosition = dest.ShootingTargetPosition;

            // adjust hit time to dynamic target position
            hitTime = startTime + (cachedTargetPosition - start).magnitude / movementSpeed;

            Vector3 newPos = Vector3.Lerp(start, cachedTargetPosition,
                (Time.realtimeSinceStartup - startTime) / (hitTime - startTime));

            shieldProjectile.RigidBody.MovePosition(newPos);

            // Maps the elapsed time onto 0..1 over DiskRotHorizontallyTime. Quaternion.Lerp clamps
            // its factor, so after that time the rotation holds destRot.
            rotAlpha = DalvarenMath.MapRange(Time.realtimeSinceStartup, startTime, startTime + Constants.Gameplay.DiskRotHorizontallyTime, 0f, 1f);
            Quaternion horizontalRot = Quaternion.Lerp(startRot, destRot, rotAlpha);
			
            shieldProjectile.RigidBody.MoveRotation(horizontalRot);

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// A leg between two fixed points, timed like the interactable leg but without retargeting.
    /// </summary>
    IEnumerator AdvanceProjectile(Vector3 start, Vector3 dest, Quaternion startRot, Quaternion destRot)
    {
        _throwForceDirection = (dest - start).normalized;
        ThrowForcesDirections.Enqueue(_throwForceDirection);
        _throwTime = (dest - start).magnitude / movementSpeed;
        // let's ignore inital frame
        float startTime = Time.realtimeSinceStartup;
        float hitTime = startTime + _throwTime;

        shieldProjectile.RigidBody.MovePosition(start);
        while (Time.realtimeSinceStartup < hitTime)
        {
            Vector3 newPos = Vector3.Lerp(start, dest, (Time.realtimeSinceStartup - startTime) / (hitTime - startTime));
            Quaternion newBaseRot = Quaternion.Lerp(startRot, destRot, (Time.realtimeSinceStartup - startTime) / (hitTime - startTime));

            shieldProjectile.RigidBody.MovePosition(newPos);

			
            // add little spin
            Quaternion newRot = transform.rotation;
            newRot *= Quaternion.AngleAxis(SpinSpeed * Time.deltaTime, Vector3.up);

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// count must not exceed targets.Length. Null entries are skipped, and each leg starts from the
    /// current transform.position.
    /// </summary>
    public void ReleaseProjectile(BaseInteractableObject[] targets, int count)
    {
        _originalParent = transform.parent;
        _originalPos = transform.localPosition;
        _originalRot = transform.localRotation;
        _originalScale = transform.localScale;
        transform.SetParent(null, true);

        _throwTime = -1f;

        StartCoroutine(ReleaseProjectileInChainedManner(targets, count));
    }

    IEnumerator ReleaseProjectileInChainedManner(BaseInteractableObject[] targets, int count)
    {
        this._shieldStatus = EHeroGuyShiledStatus.FlyingToTarget;

        ThrowForcesDirections.Clear();
		
        var initialPos = transform.position;

        for (int i = 0; i < count; i++)
        {
            if (targets[i] != null)
            {
                yield return StartCoroutine(AdvanceProjectileToTargetInteractable(transform.position, targets[i], transform.localRotation, _diskFlyingLookup.localRotation));
                TorbeDor.Singleton<ATManager>.Instance.PlayHit(transform.position);
            }

        }

        ReturnToHeroGuy();
        _throwTime = -1f;
    }

    void ReturnToHeroGuy()
    {
        this._shieldStatus = EHeroGuyShiledStatus.ReturningBack;

        StartCoroutine(ReturningRoutine());
    }

    /// <summary>
    /// Uses the first range whose distance bound exceeds the current distance and sets speed to
    /// distance divided by that range's time, so the return takes about that long from any
    /// distance. For example, distance 3 and time 0.5 give 6 units per second. The same number is
    /// used as degrees per second for the rotation.
    /// </summary>
    IEnumerator ReturningRoutine()
    {
        Vector3 newPos = Vector3.zero;
        Quaternion newRot = Quaternion.identity;

        float speedCoeficient = 0;
        float distance = Vector3.Distance(transform.position, _diskReturnLookup.position);
        float elapsedTime = 0;

        for (int i = 0; i < Constants.Gameplay.DiskRangesAndReturnTimes.Length; i++ )
        {
            if (distance < Constants.Gameplay.DiskRangesAndReturnTimes[i][0])
            {
                speedCoeficient = distance / Constants.Gameplay.DiskRangesAndReturnTimes[i][1];
                break;
            }
        }

        // Ends once MoveTowards returns the return point itself, which happens when the remaining
        // gap fits in one step. The point is read again at every step, so a moving return point is
        // followed.
        while (newPos != _diskReturnLookup.position)
        {
            // During a super power the shield steps once per rendered frame with unscaled time;
            // otherwise it steps once per physics update.
            if (BaseBehaviourSingleton<PlayerController>.Instance.IsPerformingSuperPower)
            {
                yield return new WaitForEndOfFrame();
                newRot = Quaternion.RotateTowards(shieldProjectile.transform.rotation, _diskReturnLookup.rotation, Time.unscaledDeltaTime * speedCoeficient);

                shieldProjectile.transform.rotation = newRot;
                newPos = Vector3.MoveTowards(transform.position, _diskReturnLookup.position, Time.unscaledDeltaTime * speedCoeficient);

                shieldProjectile.RigidBody.MovePosition(newPos);

                elapsedTime += Time.unscaledDeltaTime;
            }
            else
            {
                yield return new WaitForFixedUpdate();
                newRot = Quaternion.RotateTowards(shieldProjectile.transform.rotation, _diskReturnLookup.rotation, Time.fixedDeltaTime * speedCoeficient);

                shieldProjectile.transform.rotation = newRot;

                newPos = Vector3.MoveTowards(transform.position, _diskReturnLookup.position, Time.fixedDeltaTime * speedCoeficient);

                shieldProjectile.RigidBody.MovePosition(newPos);
                elapsedTime += Time.fixedDeltaTime;
            }
        }
		
        this._shieldStatus = EHeroGuyShiledStatus.Ready;

        yield return null;
    }

    public void SetShieldCollision(bool bEnabled)
    {
        _shieldCollider.enabled = bEnabled;
    }

    /// <summary>
    /// The collider starts disabled, and SetShieldCollision turns it on or off later.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        SetShieldCollision(false);
    }
}
