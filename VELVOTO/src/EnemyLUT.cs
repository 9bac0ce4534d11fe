using System;

/// <summary>
/// This struct is containing informations about what prefab below to 
/// which waypoint and which transform
/// </summary>
[Serializable()]
public struct EnemyLUT
{
    /// <summary>
    /// An unset entry has all four IDs at 0.
    /// </summary>
    public int prefabID;
    public int waypoitSetID;
    public int transformID;
    public int shootingPositionID;
}
