/*
 * Represents one enemy that loses health to WeaponProjectile triggers and other ReceiveDamage
 * callers. When health runs out it dies once: it ends its behaviour tree and behaviours, tells
 * GameplayManager, grants bonus time and becomes a ragdoll. DeathAnimation only raises a flag, and
 * the next FixedUpdate enables the ragdoll and pushes each ragdoll body along the last hit's force
 * direction. Subclasses supply the tree through CreateBehaviour, and RunBehaviourTree ticks it
 * once per frame until it completes.
 */
using System.Collections;
using SimpleBehaviourTrees;
using UnityEngine;

public class EnemyBase : BaseBehaviour, Actor
{
    public string name;
    public GameObject controlledBody;

    [HideInInspector] public int EnemyID;

    [SerializeField] private GameObject _ragdollParent;
    private bool bShouldRagdoll;

    protected BehaviourTreeInstance _behaviourTreeInstance;
    [SerializeField] private LookAt _UI;

    [SerializeField]
    public Rigidbody _characterRigitBody;
    
    [SerializeField]
    protected SkinnedMeshRenderer _meshRenderer;

    [SerializeField]
    protected CapsuleCollider _collider;

    [SerializeField]
    private Color _hitBlinkColor = Color.white;

    public Transform PunchingTarget;
    public Transform ShootingTarget;

    protected bool _bDied;
    protected Color _initialColor;

    protected int healthPoints = Constants.Gameplay.NormalEnemyHealth;

    protected Vector3 _forceDirection;

    protected HenchmenAnimationController _animationController;

    public float deltaTime = 0.25f;

    // Virtual, different per character type
    public virtual void ReceiveDamage(Vector3 forceDir, int amount)
    {
        StartHitBlinkEffect();

        // The direction is stored before Die runs, so the ragdoll impulse uses this hit's
        // direction.
        _forceDirection = forceDir;

        // Damage below current health is subtracted, and damage equal or above it kills. With 30
        // health, a hit of 20 leaves 10 and a hit of 30 calls Die.
        if (amount < healthPoints)
        {
            healthPoints -= amount;
        }
        else
        {
            Die();
        }
    }

    [ContextMenu("TakeHit")]
    public void TakeHit(bool fromRight = true)
    {
        // TakeDamage type 1 is a hit from the right and 0 is from the left, and the controller
        // ignores both unless it is in melee mode.
        if (fromRight)
            _animationController.TakeDamage(1);
        else
            _animationController.TakeDamage(0);
    }

    public void StartHitBlinkEffect()
    {
        if (_meshRenderer != null)
        {
            StartCoroutine(HitBlink());
        }
    }

    IEnumerator HitBlink()
    {
        
        // The blink makes three 0.1 s flashes over 0.5 s and ends on the colour read in Awake.
        // Renderer.materials gives this renderer its own material instance, so other enemies are
        // not tinted.
        Material mtl = _meshRenderer.materials[0];
        Color destColor = _hitBlinkColor;

        mtl.SetColor("_EmissionColor", destColor);

        yield return new WaitForSeconds(0.1f);

        mtl.SetColor("_EmissionColor", _initialColor);

        yield return new WaitForSeconds(0.1f);

        mtl.SetColor("_EmissionColor", destColor);

        yield return new WaitForSeconds(0.1f);

        mtl.SetColor("_EmissionColor", _initialColor);

        yield return new WaitForSeconds(0.1f);

        mtl.SetColor("_EmissionColor", destColor);

        yield return new WaitForSeconds(0.1f);

        mtl.SetColor("_EmissionColor", _initialColor);
    }

    #region Actor Interface
    /// <summary>
    /// This needs a subclass CreateBehaviour that returns a tree, because the base version returns
    /// null.
    /// </summary>
    public bool IsAIActive { get { return !_behaviourTreeInstance.Completed; } }
    public SkinnedMeshRenderer SkinnedMeshRenderer { get { return _meshRenderer; } }
    public Collider Collider { get { return _collider; } }
    public string Name()
    {
        return name;
    }

    public float GetHealthPoints { get { return healthPoints; } }

    public LookAt UILookAt { get { return _UI; } }
    #endregion

    public BehaviourTreeInstance GetBehaviourTreeInstance { get { return _behaviourTreeInstance; } }

    public bool IsDead { get { return _bDied; } }

    void OnTriggerEnter(Collider other)
    {
        // Only triggers whose object carries a WeaponProjectile deal damage.
        WeaponProjectile wp = other.gameObject.GetComponent<WeaponProjectile>();
        if (wp != null)
        {
            Vector3 forceDirection = wp.GetForceDirection();
            ReceiveDamage(forceDirection, wp.damage);
        }
    }

    public virtual void StunPlayer() {}

    public virtual void Awake()
    {
        // The emission colour is read here, before any blink, so HitBlink can restore it.
        _initialColor = _meshRenderer.materials[0].GetColor("_EmissionColor");

        _behaviourTreeInstance = CreateBehaviour();

        _animationController = controlledBody.GetComponent<HenchmenAnimationController>();
        _bDied = false;
    }

    public void SetupWaypointSet(Navigation.Waypoints.WaypointSet wpSet, ShootingPosition shootPos)
    {
        MovementBehaviours mb = GetComponent<MovementBehaviours>();
        // Without MovementBehaviours this does nothing, and a null argument keeps the current
        // value.
        if (mb == null)
            return;

        if (wpSet != null)
        {
            mb.waypointSet = wpSet;
        }

        if (shootPos != null)
        {
            mb.shootingPosition = shootPos;
        }
    }

    public void RunBehaviourTree()
    {
        StartCoroutine(TickBehaviourTree());
    }

    IEnumerator TickBehaviourTree()
    {
        while (!_behaviourTreeInstance.Completed)
        {
            _behaviourTreeInstance.ExecuteBehaviourTree();

            yield return null;
        }
    }

    protected virtual BehaviourTreeInstance CreateBehaviour()
    {
        return null;
    }

    public virtual void Die()
    {

        // The flag makes Die run only once, so later hits and calls do nothing.
        if (_bDied == false)
        {
            _bDied = true;
            healthPoints = 0;

            if (_behaviourTreeInstance != null) _behaviourTreeInstance.Completed = true;

            // Disabling the collider stops further trigger hits on the corpse.
            _collider.enabled = false;

            BehavioursBase[] behaviours = GetComponents<BehavioursBase>();

            for(int i = 0; i < behaviours.Length; i++)
            {
                behaviours[i].StopAllCoroutines();
                behaviours[i].OnActorDie();
            }

            GameplayManager.Instance.OnEnemyDeath(EnemyID);
            DeathAnimation();

            // The bonus is the per-kill time scaled by the multiplier for the filled segment
            // count, so 2 s with a multiplier of 1.5 gives 3 s. filledSegments must be a valid
            // index into the array.
            float bonus = Constants.Gameplay.TimeGrantedByEachKill * Constants.Gameplay.SuperMeterTimeMultiplier[InGameUIManager.Instance.filledSegments];
                  
            GameplayManager.Instance.AddBonusTime(bonus);

            Invoke(() =>
            {
                Destroy(controlledBody);
            }, Constants.Gameplay.EnemyDeathDestroyTime);
        }
    }

    [ContextMenu("Death animation")]
    protected virtual void DeathAnimation()
    {
        // The animator is stopped and disabled so it no longer poses the bones the ragdoll takes
        // over.
        _animationController.StopAnimator();

        // kill animator
        _animationController.AnimationsEnabled = false;
        _animationController.enabled = false;
        
        // The ragdoll is switched on in FixedUpdate, in step with physics.
        bShouldRagdoll = true;
    }

    void FixedUpdate()
    {
        // This is one-shot: the flag clears after each ragdoll body gets the same impulse.
        if (bShouldRagdoll)
        {
            EnableRagdoll(true);

            // apply force
            Rigidbody[] rbs = _ragdollParent.GetComponentsInChildren<Rigidbody>();

            foreach (Rigidbody r in rbs)
            {
                r.AddForce(_forceDirection, ForceMode.Impulse);
            }

            bShouldRagdoll = false;
        }
    }

    protected void EnableRagdoll(bool enabled)
    {
        // disable main character rigidbody
        if (_characterRigitBody != null)
        {
            // The main body stays kinematic and stops colliding while the ragdoll is on, so it does
            // not fight the ragdoll bodies.
            _characterRigitBody.isKinematic = true;
            _characterRigitBody.detectCollisions = !enabled;
        }

        // enable each ragdoll rigidbody
        Rigidbody[] rbs = _ragdollParent.GetComponentsInChildren<Rigidbody>();

        foreach (Rigidbody r in rbs)
        {
            // Ragdoll bodies are physical only while enabled, and their velocities are cleared so
            // only the FixedUpdate impulse moves them.
            r.isKinematic = !enabled;
            if (enabled)
            {
                r.velocity = Vector3.zero;
                r.angularVelocity = Vector3.zero;
            }
        }
    }
}
