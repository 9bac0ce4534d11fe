/*
 * Destructible object that blows up when a collider carrying a WeaponProjectile enters its
 * trigger. Exploding shows the explosion object and hides the mesh. It then damages each
 * EnemyInteractable on the Interactables layer within _explosionRadius of Epicenter, pushing it
 * away from that point. Hovering runs a real-time countdown that fills the UI progress indicator
 * and then calls the base interaction entry point. When the explosion raises OnExplosionComplete,
 * the whole game object is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TorbeDor;

public class ExplodableInteractable : BaseInteractableObject 
{
    public Transform Epicenter;

    [SerializeField]
    private Explosion _explosion;

    [SerializeField]
    private GameObject _mesh;

    [SerializeField]
    private float _explosionRadius = 20.0f;

    [SerializeField]
    private int _damage = 100;
        
    /// <summary>
    /// The explosion starts inactive so it appears only once Explode enables it.
    /// </summary>
    void Awake()
    {
        _explosion.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable keeps the handler attached only
        // while this component is enabled.
        _explosion.OnExplosionComplete += HandleExplosion;
    }

    void OnDisable()
    {
        _explosion.OnExplosionComplete -= HandleExplosion;
    }

    void OnTriggerEnter(Collider other)
    {
        WeaponProjectile projectile = other.gameObject.GetComponent<WeaponProjectile>();
        // Any collider with a WeaponProjectile component sets off the explosion.
        if (projectile != null)
        {
            Vector3 forceDirection = projectile.GetForceDirection();
            
            Explode();
        }
    }

    private void Explode()
    {
        _explosion.gameObject.SetActive(true);
        _mesh.SetActive(false);

        //Broadkill enemies

        Collider[] col = Physics.OverlapSphere(Epicenter.position, _explosionRadius, 1 << LayerMask.NameToLayer("Interactables"));

        // The layer mask shifts 1 by the layer index (layer 9 gives 512), so only Interactables
        // colliders are tested. An enemy whose game object has several colliders in range is
        // damaged once for each of them.
        for (int i = 0; i < col.Length; i++)
        {
            EnemyInteractable enemyObj = col[i].gameObject.GetComponent<EnemyInteractable>();

            if (enemyObj != null)
            {

                Vector3 hitPoint = enemyObj.GetShootingTarget();
                // Push direction is the unit vector from the epicenter to the enemy's shooting
                // target. For example, epicenter (0,0,0) and target (3,0,4) give (0.6,0,0.8).
                Vector3 pushDirection = hitPoint - Epicenter.position;
                pushDirection.Normalize();
                enemyObj.ReceiveDamage(pushDirection, _damage);
            }
        }
    }

    /// <summary>
    /// Aiming uses the object's own position, not Epicenter.
    /// </summary>
    public override Vector3 ShootingTargetPosition
    {
        get { return gameObject.transform.position; }
    }

    /// <summary>
    /// The coroutine is started by name so OnEndHover can stop it with the same string.
    /// </summary>
    public override void OnBeginHover ()
    {
        InGameUIManager.Instance.ShowTargetProgressIndicator();
        StartCoroutine("WaitForConfirmation");
    }

    public override void OnEndHover ()
    {
        InGameUIManager.Instance.HideTargetProgressIndicator();
        StopCoroutine("WaitForConfirmation");
    }

    /// <summary>
    /// Counts in real time, so Time.timeScale does not slow it.
    /// </summary>
    IEnumerator WaitForConfirmation()
    {
        float waitTime = Constants.Gameplay.ExplosiveInteractableConfirmationTime;
        float targTime = Time.realtimeSinceStartup + waitTime;
        float time = 0.0f;

        while (Time.realtimeSinceStartup < targTime)
        {
            // time falls from 1 to 0 as the deadline nears, so 1 - time rises from 0 to 1. With
            // waitTime 2 and 0.5 seconds left, progress is 0.75.
            time = (targTime - Time.realtimeSinceStartup) / waitTime;
            InGameUIManager.Instance.SetProgressValue(Mathf.Clamp01(1.0f - time), waitTime);
            yield return null;
        }

        // Reached only if the hover was not ended before the deadline.
        InteractionBehaviour_internal();
    }

    /// <summary>
    /// Destroying here, not in Explode, lets the explosion finish before this object is removed.
    /// </summary>
    private void HandleExplosion()
    {
        Destroy(this.gameObject);
    }
}
