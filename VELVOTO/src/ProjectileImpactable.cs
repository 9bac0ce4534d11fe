/// <summary>
/// Object that reacts to a projectile impact
/// </summary>
public interface ProjectileImpactable
{
    /// <summary>
    /// No arguments are passed, so implementers get no details of the projectile or the hit.
    /// </summary>
    void ProjectileImpact();
}
