using UnityEngine;

/// <summary>
///     This will make a game object look at a target.
/// </summary>
public class LookAt : MonoBehaviour
{
    /// <summary>
    /// A non-empty tag is resolved once at Start and replaces any target set in the inspector.
    /// </summary>
    public  string       targetTag;
    public  Transform    target;
    public  Vector3      offset;
    
    private Transform _transform;


    /// <summary>
    ///     Get the chached transform of the gameobject to look at the target.
    /// </summary>
    private void Start()
    {
        _transform = transform;

        // Check to see if an object can be created with the target tag...if so, set the target
        if (!string.IsNullOrEmpty(targetTag))
        {
            GameObject tObj = GameObject.FindGameObjectWithTag(targetTag);
            // If no object has the tag, the inspector target is kept.
            if (tObj)
            {
                target = tObj.transform;
            }
        }
    }


    /// <summary>
    ///     Updates the look at direction of the game object towards the target transform.
    /// </summary>
    private void Update()
    {
        // If there is no target then just skip this
        if (target == null)
        {
            return;
        }
        
        if(!gameObject.activeSelf || !gameObject.activeInHierarchy)
            return;

        // Get direction from this game object to the target
        Vector3 dir = target.position - _transform.position;

        // If that direction has magnitude (its not zero causing the LookRotation to fail then look at the target)
        if (dir.sqrMagnitude < 0.01f)
        {
            return;
        }

        // A target closer than 0.1 units (squared 0.01) leaves the rotation unchanged. offset is
        // applied as a local Euler rotation after the look rotation.
        Quaternion lookRot = Quaternion.LookRotation(dir);

        // If the given neccessary quaternions are not a number, return 
        if (float.IsNaN(lookRot.x) || float.IsNaN(lookRot.y) || float.IsNaN(lookRot.y))
        {
            return;
        }

        // Otherwise assign it to this game object
        _transform.rotation = lookRot * Quaternion.Euler(offset);
    }
}
