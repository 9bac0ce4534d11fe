/*
 * An enemy weapon with a clip. Shoot spends one round, triggers the shoot animation and spawns a
 * projectile at the weapon, aimed near the camera. Reload plays the reload animation and refills
 * the clip after reloadDuration seconds. Awake fills the clip and caches the Animator and
 * MeshRenderer, which Hide and Show toggle.
 */
using System.Collections;
using UnityEngine;

public class RangedWeapon : BaseBehaviour
{
    public GameObject projectile;
    public EnemyBase owner;

    public int totalClipCapacity = 5;
    public float reloadDuration = 3;
    public string ShootAnimationName = "Shoot";
    public string ReloadAnimationName = "Reload";
    public float RecoilTime = 1.5f;
    public float weaponRange = 10;
    private int _ammoLeftInClip;
    private Animator _animator;
    private MeshRenderer _meshRenderer;

    public void Hide()
    {
        _meshRenderer.enabled = false;
    }

    public void Show()
    {
        _meshRenderer.enabled = true;
    }

    public MeshRenderer meshRenderer { get { return _meshRenderer; } }
    public int ammoLeftInClip { get { return _ammoLeftInClip; } }

    /// <summary>
    /// A shot needs at least one round in the clip. An empty clip produces only a log message, with
    /// no animation and no projectile.
    /// </summary>
    public virtual void Shoot()
    {
        if (_ammoLeftInClip>0)
        {
            _ammoLeftInClip--;
            _animator.SetTrigger(ShootAnimationName);
            GameObject shootedProjectile = Instantiate(projectile);
            shootedProjectile.transform.position = transform.position;
            shootedProjectile.transform.rotation = transform.rotation;
            // Aims 1 unit below the camera, plus a random offset of up to 0.25 on each axis, so
            // shots spread around the view.
            shootedProjectile.transform.LookAt(TorbeDor.Singleton<PersistentCameraManager>.Instance.transform.position - new Vector3(0f,1f,0f)
                + new Vector3(Random.Range(-0.25f,0.25f),Random.Range(-0.25f, 0.25f),Random.Range(-0.25f, 0.25f)));
        }
        else
        {
            Debug.Log("No ammo in weapon");
        }
    }

    public virtual void Reload()
    {
        StartCoroutine(ReloadingRoutine());
    }

    private IEnumerator ReloadingRoutine()
    {
        _animator.SetTrigger(ReloadAnimationName);
        yield return new WaitForSeconds(reloadDuration);
        // The clip is refilled only after the wait, so a Shoot during reloading still sees the old
        // count.
        _ammoLeftInClip = totalClipCapacity;
        yield return null;
    }

    public virtual void Awake()
    {
        _ammoLeftInClip = totalClipCapacity;
        _animator = GetComponent<Animator>();
        _meshRenderer = GetComponent<MeshRenderer>();
    }

}
