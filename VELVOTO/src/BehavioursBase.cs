using UnityEngine;

// Base of the components holding the actions and conditions an enemy's behaviour tree runs
public abstract class BehavioursBase : MonoBehaviour
{
    protected EnemyBase _enemyBase;
    protected HenchmenAnimationController _animationController;

    protected virtual void Awake()
    {
        _enemyBase = GetComponent<EnemyBase>();
        _animationController = _enemyBase.controlledBody.GetComponent<HenchmenAnimationController>();
    }

    /// <summary>
    /// Called once the enemy has died, after its behaviour coroutines were stopped.
    /// </summary>
    public virtual void OnActorDie()
    {
    }
}
