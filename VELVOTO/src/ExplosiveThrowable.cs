/*
 * An explosive thrown at the player. It stays hidden and without collision, according to its
 * inspector flags, until BallisticLaunch shows it, enables collision and starts a proximity check
 * next to the base launch. A ballistic flight that ends, or the player coming within the
 * triggering distance, stops all coroutines, stuns the player and explodes it. A hit from a
 * WeaponProjectile explodes it without a stun. Explode hides the object, shows the particle
 * effect, plays a sound and destroys the object one second later.
 */
using UnityEngine;
using System.Collections;
using TorbeDor;

public class ExplosiveThrowable : ThrowableBase
{
    public MeshRenderer meshRenderer;
    public TrailRenderer trailRenderer;
    [SerializeField]
    private ParticleSystem _particleSystemEffect;
    private Collider _collider;

    public bool disableColliderOnAwake = true;
    public bool disableRendereOnAwake = true;
    /// <summary>
    /// Default only: Awake replaces it with a gameplay constant.
    /// </summary>
    private float _triggeringDistance= 1f;

    protected virtual void Awake()
    {
        _triggeringDistance = Constants.Gameplay.ExplosiveThrowableTriggeringDistance;
        _gravity = Constants.Gameplay.ExplosiveThrowableGravity;
        _collider = GetComponent<Collider>();
       
        _particleSystemEffect.gameObject.SetActive(false);
        _collider.enabled = !disableColliderOnAwake;
        meshRenderer.enabled = !disableRendereOnAwake;
        trailRenderer.enabled = !disableRendereOnAwake;
    }

    private void OnTriggerEnter(Collider other)
    {
        WeaponProjectile weaponProjectile = other.gameObject.GetComponent<WeaponProjectile>();        
        if (weaponProjectile!=null)
        {
            Explode();
        }
    }

    private void Explode()
    {
        // Halts the flight and the proximity check, so neither can reach its own stun-and-explode
        // ending afterwards. Turning the collider off also blocks another trigger hit.
        StopAllCoroutines();
        if (_collider != null)
            _collider.enabled = false;
        meshRenderer.enabled = false;
        trailRenderer.enabled = false;
        _particleSystemEffect.gameObject.SetActive(true);
        // The delay leaves the particle effect one second to play before HandleExplosion destroys
        // the object.
        Invoke("HandleExplosion", 1f);
        Singleton<ATManager>.Instance.PlaySound(EStandartSounds.Explosion);
    }

    protected override IEnumerator SimulateBallisticProjectile(Transform target, float ballisticAngle)
    {
        float targetDistance = Vector3.Distance(transform.position, target.position);
        // Uses the same range formula as BossProjectiles but applies the arc to local y, so this
        // flight goes up and down. For example, distance 8, gravity 10 and angle 45 give a squared
        // speed of 80, Vx and Vy of about 6.32, and a flight of about 1.27 s.
        float projectileVelocity = targetDistance / (Mathf.Sin(2 * ballisticAngle * Mathf.Deg2Rad) / _gravity);
        
        float Vx = Mathf.Sqrt(projectileVelocity) * Mathf.Cos(ballisticAngle * Mathf.Deg2Rad);
        
        float Vy = Mathf.Sqrt(projectileVelocity) * Mathf.Sin(ballisticAngle * Mathf.Deg2Rad);
        float flightDuration = targetDistance / Vx;

        transform.rotation = Quaternion.LookRotation(target.position - transform.position);
      
        float elapseTime = 0;
        while (elapseTime < flightDuration)
        {
            Vector3 step = new Vector3(0, 
                (Vy - _gravity * elapseTime) * Time.fixedDeltaTime
                , Vx * Time.fixedDeltaTime);
            Vector3 newPos = transform.TransformDirection(step)+ transform.position;                       
            _rigidBody.MovePosition(newPos);
            elapseTime += Time.fixedDeltaTime;
            yield return new WaitForFixedUpdate();
        }
        // Reaching the end of the flight counts as a hit on the player.
        StopAllCoroutines();
        BaseBehaviourSingleton<PlayerController>.Instance.StunPlayer(Constants.Gameplay.StunByExplosiveThrowable);
        Explode();        
    }

    private IEnumerator PloximityCheckRoutine()
    {
        // Polls the distance once per frame. _target must already be set by the launch.
        while (Vector3.Distance(_target.position, transform.position) > _triggeringDistance)
        {
            yield return null;
        }
        StopAllCoroutines();
        BaseBehaviourSingleton<PlayerController>.Instance.StunPlayer(Constants.Gameplay.StunByExplosiveThrowable);
        Explode();
    }

    public override void BallisticLaunch(Transform target, float angle = 45f)
    {
        base.BallisticLaunch(target, angle);
        // Runs after the base launch so the explosive becomes visible and shootable while it
        // flies.
        _collider.enabled = true;
        meshRenderer.enabled = true;
        trailRenderer.enabled = true;
        StartCoroutine(PloximityCheckRoutine());
    }

    private void HandleExplosion()
    {
        Destroy(gameObject);
    }

    public override Vector3 ShootingTargetPosition
    {
        get
        {
            // Shots aim at the mesh, which need not sit at the root transform.
            return meshRenderer.transform.position;
        }
    }

}
