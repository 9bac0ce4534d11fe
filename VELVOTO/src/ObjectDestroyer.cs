/*
 * Destroys its GameObject lifeDuration seconds after Awake, using BaseBehaviour's delayed Invoke.
 */
using UnityEngine;

public class ObjectDestroyer : BaseBehaviour
{
    public float lifeDuration;

    public virtual void Awake()
    {
        Invoke(()=> Destroy(gameObject), lifeDuration);
    }
}
