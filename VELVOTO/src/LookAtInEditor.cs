using UnityEngine;

/// <summary>
///     This will make a game object look at a target.
/// </summary>
public class LookAtInEditor : MonoBehaviour
{
    /// <summary>
    /// Holds only fields; the class has no methods.
    /// </summary>
    public string targetTag;
    public Transform target;
    public Vector3 offset;

    public bool UpdateXOrientation;


    private Transform _transform;
}
