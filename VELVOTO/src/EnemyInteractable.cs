/*
 * Turns hovering over an enemy into an attack after a timed confirmation, and forwards projectile
 * hits to the EnemyBase found among its children. OnBeginHover shows the UI progress indicator and
 * starts WaitForConfirmation. That coroutine feeds progress to the UI each frame and then runs the
 * inherited interaction. OnEndHover hides the indicator and cancels the wait.
 */
using UnityEngine;
using System.Collections;

public class EnemyInteractable : BaseInteractableObject 
{
    EnemyBase _enemyBase;
    
    void Awake()
    {
        // Cached for ReceiveDamage, GetShootingTarget and enemyBase; the other members look the
        // component up again on each call.
        _enemyBase = gameObject.GetComponentInChildren<EnemyBase>();
    }

    #region BaseInteractableObject Implementation

    public override void OnBeginHover()
    {
        BaseBehaviourSingleton<InGameUIManager>.Instance.ShowTargetProgressIndicator();
        // Started by name so that the StopCoroutine by name in OnEndHover can cancel it.
        StartCoroutine("WaitForConfirmation");
    }
    
    public override void OnEndHover()
    {
        BaseBehaviourSingleton<InGameUIManager>.Instance.HideTargetProgressIndicator();
        StopCoroutine("WaitForConfirmation");
    }

    public override Vector3 ShootingTargetPosition  
    { 
        get 
        { 
            EnemyBase enemyBase = gameObject.GetComponentInChildren<EnemyBase>();
            // Without an EnemyBase, the target falls back to the world origin.
            if(enemyBase != null)
                return enemyBase.ShootingTarget.position;
            else
                return Vector3.zero; 
        } 
    }

    #endregion

    public void ReceiveDamage(Vector3 forceDir, int damage)
    {
        _enemyBase.ReceiveDamage(forceDir,damage);
    }

    public Vector3 GetShootingTarget()
    {
        return _enemyBase.ShootingTarget.position;
    }

    void OnTriggerEnter(Collider other)
    {
        WeaponProjectile shot = other.gameObject.GetComponent<WeaponProjectile>();
        if(shot!=null)
        {
            Vector3 forceVector=shot.GetForceDirection();
            EnemyBase enemyBase = gameObject.GetComponentInChildren<EnemyBase>();
            if(enemyBase!=null)
            {
                enemyBase.ReceiveDamage(forceVector,shot.damage);
            }
        }
    }

    IEnumerator WaitForConfirmation() 
    {
        float waitTime = 1f;

        if(BaseBehaviourSingleton<PlayerController>.Instance.IsEnemyInMeleeZoneRange(this))
        {
            waitTime = Constants.Gameplay.PlayerEnemyMeleeConfirmationTime;
        }
        else
        {
            waitTime = Constants.Gameplay.PlayerEnemyShootingConfirmationTime;
        }
        
        // Uses real time, so the wait ignores Time.timeScale. For example, waitTime 2 with 0.5 s
        // elapsed gives time 0.75 and progress 0.25.
        float targTime = Time.realtimeSinceStartup + waitTime;
        float time = 0;
        while(Time.realtimeSinceStartup < targTime)
        {
            time = (targTime - Time.realtimeSinceStartup) / waitTime;
            
            float progress = Mathf.Clamp01(1 - time);
            BaseBehaviourSingleton<InGameUIManager>.Instance.SetProgressValue(progress, waitTime);
            
            yield return null;
        }

        // Reached only if the hover lasted the full wait.
        InteractionBehaviour_internal();
    }

    public EnemyBase enemyBase
    {
        get{ return _enemyBase; }
    }
}
