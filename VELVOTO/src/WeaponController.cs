using UnityEngine;

/// <summary>
/// The hero's weapon (the Captain's shield); the scene holds one, reached as the WeaponController
/// singleton.
/// </summary>
public class WeaponController : BaseBehaviourSingleton<WeaponController>
{
    /// <summary>
    /// Where the weapon hung before it was released.
    /// </summary>
    protected Transform _originalParent;

    public virtual void Awake()
    {
        RegisterSingleton(this);
    }
}
