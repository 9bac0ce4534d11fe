using TorbeDor;
using UnityEngine;

/// <summary>
/// Gaze input. While the interactable search is on, a ray from the head camera picks the
/// BaseInteractableObject looked at, and hover begins and ends on it as the gaze enters and leaves
/// it. The VR input module (gaze on UI) is switched separately.
/// </summary>
public class VRTargetingManager : Singleton<VRTargetingManager>
{
    [SerializeField]
    private Behaviour _vrInputModule;

    private bool _isSearching;
    private BaseInteractableObject _hoveredObject;
    private Vector3 _lastHitPosition;

    public Vector3 LastHitPosition
    {
        get { return _lastHitPosition; }
    }

    void Awake()
    {
        RegisterSingleton(this);
    }

    void Update()
    {
        if (!_isSearching)
        {
            return;
        }

        BaseInteractableObject target = ShootControlRay();
        if (target != _hoveredObject)
        {
            // A destroyed object compares equal to null, so it gets no end of hover.
            if (_hoveredObject != null)
            {
                _hoveredObject.OnEndHover();
            }
            _hoveredObject = target;
            if (_hoveredObject != null)
            {
                _hoveredObject.OnBeginHover();
            }
        }
    }

    /// <summary>
    /// Casts the gaze ray once, whether or not the search is on, and returns the interactable it
    /// hits or null. Default is in the mask so scenery blocks the ray; a hit not on the Interactables
    /// layer (scenery, or an object moved to Default) targets nothing.
    /// </summary>
    public BaseInteractableObject ShootControlRay()
    {
        Transform head = Singleton<PersistentCameraManager>.Instance.MainCamera.transform;
        Ray ray = new Ray(head.position, head.forward);
        RaycastHit hitInfo;

        int interactables = LayerMask.NameToLayer("Interactables");
        if (Physics.Raycast(ray, out hitInfo, Mathf.Infinity, 1 << interactables | 1 << LayerMask.NameToLayer("Default"))
            && hitInfo.collider.gameObject.layer == interactables)
        {
            _lastHitPosition = hitInfo.point;
            return hitInfo.transform.gameObject.GetComponent<BaseInteractableObject>();
        }

        return null;
    }

    public void ActivateInteractibleSearch()
    {
        _isSearching = true;
    }

    /// <summary>
    /// Ends the hover on the object looked at, so its pending confirmation is cancelled.
    /// </summary>
    public void StopInteractibleSearch()
    {
        _isSearching = false;
        if (_hoveredObject != null)
        {
            _hoveredObject.OnEndHover();
        }
        _hoveredObject = null;
    }

    public void ActivateVRInputModule()
    {
        _vrInputModule.enabled = true;
    }

    public void StopVRInputModule()
    {
        _vrInputModule.enabled = false;
    }

    public void StopAllInput()
    {
        StopInteractibleSearch();
        StopVRInputModule();
    }
}
