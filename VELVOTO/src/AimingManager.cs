/*
 * Places this object at the hit position held by the VR targeting singleton. If its renderer then
 * covers too little of the main camera's screen, it scales the object up. ResetSnapping restores
 * the local position, rotation and scale recorded in Awake. Both methods measure on-screen size
 * through BoundsToScreenRect.
 */
using UnityEngine;
using TorbeDor;

public class AimingManager : PersistentSingleton<AimingManager>
{
    [SerializeField]
    private Renderer _renderer;

    /// <summary>
    /// These values are captured once in Awake, after base.Awake runs, and ResetSnapping puts them
    /// back.
    /// </summary>
    private Vector3 _initialPos;
    private Quaternion _initalRotation;
    private Vector3 _initialScaling;

    [SerializeField] private float screenSize = 20f;

    public override void Awake()
    {
        base.Awake();
        _initialPos = this.transform.localPosition;
        _initalRotation = this.transform.localRotation;
        _initialScaling = this.transform.localScale;
    }

    public void SnapTargetToLastRaycast()
    {
        gameObject.transform.localPosition = Singleton<VRTargetingManager>.Instance.LastHitPosition;

        Rect currentRect = BoundsToScreenRect(_renderer.bounds, Singleton<PersistentCameraManager>.Instance.MainCamera);
        Debug.Log(currentRect);
        // The object grows when either side is under screenSize pixels. For example, a 10 by 40
        // rect with screenSize 20 gives Max(2, 0.5) = 2, which doubles the scale.
        if(currentRect.width < screenSize || currentRect.height < screenSize)
        {
            float newScale = Mathf.Max(screenSize / currentRect.width, screenSize / currentRect.height);
            gameObject.transform.localScale = gameObject.transform.localScale * newScale;
        }
    }

    public void ResetSnapping()
    {
        gameObject.transform.localPosition = _initialPos;
        gameObject.transform.localRotation = _initalRotation;
        gameObject.transform.localScale = _initialScaling;

        Rect currentRect = BoundsToScreenRect(_renderer.bounds, Singleton<PersistentCameraManager>.Instance.MainCamera);
        Debug.Log(currentRect);
    }

    /// <summary>
    /// Only the two bounds corners are projected, so the rect sits at the origin and only its width
    /// and height carry meaning.
    /// </summary>
    private Rect BoundsToScreenRect(Bounds bounds, Camera camera)
    {
        Vector2 min = camera.WorldToScreenPoint(bounds.min);
        Vector2 max = camera.WorldToScreenPoint(bounds.max);
        return new Rect(0f, 0f, Mathf.Max(max.x, min.x) - Mathf.Min(max.x, min.x), Mathf.Max(max.y, min.y) - Mathf.Min(max.y, min.y));
    }
}
