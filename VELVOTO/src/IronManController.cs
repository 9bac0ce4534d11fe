/*
 * Adds Iron Man's attacks to PlayerController: ranged shots, punches and a gaze-steered super
 * beam. Shoot and Punch record the target and pause VR target search, scheduling it to resume.
 * They also alternate hands and fire animator triggers and sounds. DeliverBlasterDamage then
 * spawns a projectile from the hand Shoot chose. UseSuperPower shows the beam and starts both a
 * GameTimer and a per-frame raycast coroutine that damages the enemy at the view centre. Timer
 * expiry and StopSuperPower both end in HandleSuperPowerOver, which undoes those steps.
 */
using UnityEngine;
using System.Collections;
using TorbeDor;

public class IronManController : PlayerController
{
    //Prefabs
    public GameObject projectilePrefab;
    public GameObject superBeam;

    //Member variables
    private GameTimer _superPowerTimer;
    private Coroutine _superPowerRaycastRoutine;
    private Coroutine _trackPlayerTargetOrientation;
    /// <summary>
    /// Seconds before target search is switched back on after a shot.
    /// </summary>
    private float _rateOfFire = 1.0f;

    protected override void Shoot(BaseInteractableObject target)
    {
        _target = target;
        VRTargetingManager.Instance.StopInteractibleSearch();
        // Invoke by name looks up ActivateInteractibleSearch on this component at run time, so
        // renaming that method breaks this call without a compile error.
        Invoke("ActivateInteractibleSearch", _rateOfFire);
        _animator.SetTrigger("Shoot");
        // Hands alternate with each attack; the flag also picks the sound side and the
        // projectile's spawn hand in DeliverBlasterDamage.
        _useRightHand = !_useRightHand;
        _animator.SetBool("UseRightHand", _useRightHand);
        ATManager.Instance.PlayShoot(_useRightHand);

        // Only one orientation watcher runs at a time; a new shot restarts it for the new target.
        if (_trackPlayerTargetOrientation != null)
            StopCoroutine(_trackPlayerTargetOrientation);
        _trackPlayerTargetOrientation = StartCoroutine(TrackPlayerTargetOrientation());
    }

    protected override void Punch(BaseInteractableObject target)
    {
        _target = target;
        VRTargetingManager.Instance.StopInteractibleSearch();
        _animator.SetTrigger("Punch");
        _useRightHand = !_useRightHand;
        _animator.SetBool("UseRightHand", _useRightHand);
        // Punches resume search after a fixed 1 s rather than _rateOfFire.
        Invoke(() => ActivateInteractibleSearch(), 1.0f);
        ATManager.Instance.PlayPunch(_useRightHand);
    }

    public override void UseSuperPower()
    {
        _isPerformingSuperPower = true;
        // Layer 0 moves the icon off its usual layer for the beam's duration; HandleSuperPowerOver
        // restores _spIconLayer.
        _superPowerButtonIcon.gameObject.layer = 0;
        SuperMeterState = ESuperMeterState.Hidden;
        VRTargetingManager.Instance.StopInteractibleSearch();
        superBeam.SetActive(true);
        if (_superPowerTimer == null)
            _superPowerTimer = new GameTimer(this);

        // Reads as "not running"; if the beam's timer is already running, it keeps its remaining
        // time.
        if (!_superPowerTimer.IsRunning == true)
        {
            _superPowerTimer.StartTimer(Constants.Gameplay.IronManSuperPowerDuration, true, HandleSuperPowerOver);
        }

        // Restarting instead of adding a second raycast loop keeps damage to one raycast per
        // frame.
        if (_superPowerRaycastRoutine != null)
        {
            StopCoroutine(_superPowerRaycastRoutine);
            _superPowerRaycastRoutine = null;
        }
        _superPowerRaycastRoutine = StartCoroutine(BlasterFollowesGaze());

        ATManager.Instance.PlayIMSuperpower();
    }

    public override void StopSuperPower()
    {
        // The beam's timer is stopped too, so a later activation starts its own 7 seconds.
        if (_superPowerTimer != null)
            _superPowerTimer.StopTimer();
        HandleSuperPowerOver();
    }

    private void HandleSuperPowerOver()
    {
        _isPerformingSuperPower = false;
        _superPowerButtonIcon.gameObject.layer = _spIconLayer;
        if (_superPowerRaycastRoutine != null)
        {
            StopCoroutine(_superPowerRaycastRoutine);
            _superPowerRaycastRoutine = null;
        }
        superBeam.SetActive(false);
        Singleton<VRTargetingManager>.Instance.ActivateInteractibleSearch();

        ATManager.Instance.StopIMSuperpower();
    }

    private IEnumerator TrackPlayerTargetOrientation()
    {
        // Waits while the absolute dot product of the camera forward and the direction to the
        // target exceeds 0.75. That holds while the target lies within about 41 degrees of the
        // view axis, or of its reverse because of Abs. Example: a target dead ahead gives 1 and
        // keeps waiting, while one 90 degrees off gives 0 and triggers Idle.
        while (Mathf.Abs(Vector3.Dot((_target.ShootingTargetPosition - Singleton<PersistentCameraManager>.Instance.MainCamera.transform.position).normalized, Singleton<PersistentCameraManager>.Instance.MainCamera.transform.forward)) > 0.75f)
        {
            yield return null;
        }
        _animator.SetTrigger("Idle");
        _trackPlayerTargetOrientation = null;
    }

    IEnumerator BlasterFollowesGaze()
    {
        Vector2 viewCenter = new Vector2(0.5f, 0.5f);
        Camera mainCamera = Singleton<PersistentCameraManager>.Instance.VRCameraHelper.mainCamera;
        // Mask with only the Interactables layer bit set, so the ray ignores every other collider.
        int interactablesLayerMask = 1 << LayerMask.NameToLayer("Interactables");
        while (true)
        {
            Ray ray = mainCamera.ViewportPointToRay(viewCenter);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 500.0f, interactablesLayerMask) == true)
            {
                var enemy = hit.transform.gameObject.GetComponent<EnemyInteractable>();
                // Enemies already at zero health are skipped.
                if (enemy != null && enemy.enemyBase.GetHealthPoints > 0)
                {
                    // Damage scales with the inverse of frame time. Example: Time.deltaTime 0.02
                    // gives FloorToInt(5000) = 5000 per frame. The direction points from the beam
                    // to the enemy's body.
                    enemy.enemyBase.ReceiveDamage((enemy.enemyBase.controlledBody.transform.position - superBeam.transform.position).normalized, Mathf.FloorToInt(100.0f / Time.deltaTime));
                }
            }
            // The beam aims at a point 100 units along the camera's forward, so it follows gaze
            // even when the ray hits nothing.
            Vector3 point = mainCamera.transform.position + mainCamera.transform.forward * 100.0f;
            superBeam.transform.LookAt(point);

            // Loops until StopCoroutine in UseSuperPower or HandleSuperPowerOver ends it.
            yield return new WaitForEndOfFrame();
        }
    }

    public void DeliverBlasterDamage(int damageValue)
    {
        // Needs the target recorded by Shoot; nothing fires while stunned.
        if (isStunned || _target == null)
        {
            Debug.LogWarning("Stunned or target null");
            return;
        }

        // Stopping the watcher here also cancels the Idle trigger at its end.
        if (_trackPlayerTargetOrientation != null)
            StopCoroutine(_trackPlayerTargetOrientation);

        var newProjectile = GameObject.Instantiate(projectilePrefab) as GameObject;
        if (_useRightHand == true)
        {
            newProjectile.transform.position = HandPunch.transform.position;
        }
        else
        {
            newProjectile.transform.position = LeftHand.transform.position;
        }
        newProjectile.transform.LookAt(_target.ShootingTargetPosition);
        newProjectile.GetComponent<WeaponProjectile>().Launch(newProjectile.transform.position, _target);

        EnemyBase enemyBase;
        // Special melee targets hold their EnemyBase in ownerEnemy; other targets are searched
        // down their own hierarchy.
        if (_target is SpecialMeleeEnemyInteractable)
        {
            enemyBase = (_target as SpecialMeleeEnemyInteractable).ownerEnemy;
        }
        else
        {
            enemyBase = _target.GetComponentInChildren<EnemyBase>();
        }

        if (enemyBase == null)
        {
            Debug.LogWarning("There is no enemy!");
            return;
        }
    }
}
