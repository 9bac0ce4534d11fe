using TorbeDor;
using UnityEngine;

/// <summary>
/// Sits on the rig of the "Cardboard_CameraRig" scene, which PersistentCameraManager loads
/// additively, and hands the rig's camera parts to it.
/// </summary>
public class VRCameraHelper : MonoBehaviour
{
    public Cardboard _cardboard;
    public Transform headTransform;
    public Camera mainCamera;
    // Colour grading of the stereo view (a VELVOTOCameraPostRender) and of the single view.
    public MonoBehaviour postRender;
    public VELVOTOMonoCameraPostRender MonoPostRender;

    public bool VRModeEnabled
    {
        get { return _cardboard.VRModeEnabled; }
        set { _cardboard.VRModeEnabled = value; }
    }

    /// <summary>
    /// The rig goes under the persistent camera, so it follows it to the player and survives
    /// scene loads with it until DeleteVRCameraRig.
    /// </summary>
    void Awake()
    {
        PersistentCameraManager cameraManager = Singleton<PersistentCameraManager>.Instance;
        cameraManager.VRCameraRig = gameObject;
        cameraManager.VRCameraHelper = this;
        cameraManager.MainCamera = mainCamera;
        transform.SetParent(cameraManager.transform, false);
    }
}
