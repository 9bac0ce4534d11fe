/*
 * Marks a shooting area as a box of size boundsSize centred on the object. The box is captured
 * into AreaBounds in Awake and drawn as a yellow wire box, or red when selected.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ShootingPosition : MonoBehaviour {

    #region FIELDS
    #endregion

    #region GETTERS & SETTERS


    public Vector3 boundsSize;

    private Bounds _bounds;
    public Bounds AreaBounds
    {
        get
        {
            return _bounds;
        }
    }
#endregion

    #region METHODS

    void Awake()
    {
        // Computed once, so later moves or size edits are not reflected until Awake runs again.
        // ExecuteInEditMode also runs Awake in the editor.
        _bounds = new Bounds(transform.position, boundsSize);
    }

    void OnDrawGizmos()
    {
        
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireCube(transform.position, boundsSize);
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(transform.position, boundsSize);
    }
    #endregion

}
