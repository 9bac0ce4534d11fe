/*
 * Blends two colour lookup textures on the camera's post-render component. At Initialize it picks
 * the VR or mono component from the camera helper's mode. It then hands both LUTs over and starts
 * a coroutine that pushes Alpha, clamped to 0–1, every frame. UpdateLUT resends the textures after
 * they change, and Shutdown clears everything. Initialize must run first for UpdateLUT or Shutdown
 * to reach a renderer.
 */
using TorbeDor;
using UnityEngine;

public class TonemappingManager : Singleton<TonemappingManager>
{
    public Texture2D _FirstLUT;
    public Texture2D _SecondLUT;
    /// <summary>
    /// Blend weight between the two LUTs, read every frame by the running routine.
    /// </summary>
    [Range(0.0f, 1.0f)]
    public float Alpha;

    private VELVOTOCameraPostRender _vrPostRender;
    private VELVOTOMonoCameraPostRender _monoPostRender;
    private bool bVRModeEnabled;

    public void Awake()
    {
        RegisterSingleton(this);
    }

    [ContextMenu("Initialize manually")]
    public void Initialize()
    {
        PersistentCameraManager persistentCameraManager = PersistentCameraManager.Instance;
        VRCameraHelper vrCameraHelper = persistentCameraManager.VRCameraHelper;
        // The mode is cached here; UpdateLUT keeps using it even if the helper's mode changes
        // later.
        bVRModeEnabled = persistentCameraManager.VRCameraHelper.VRModeEnabled;

        if(bVRModeEnabled)
        {
            // Explicit cast: a post-render of another type throws InvalidCastException, while null
            // skips setup.
            _vrPostRender = (VELVOTOCameraPostRender)vrCameraHelper.postRender;
            if (_vrPostRender != null)
            {
                _vrPostRender.SetupLUT(_FirstLUT, _SecondLUT);
                StartCoroutine(UpdateVRAlphaLUTRoutine());
            }
        }
        else
        {
            _monoPostRender = vrCameraHelper.MonoPostRender;
            if (_monoPostRender != null)
            {
                _monoPostRender.SetupLUT(_FirstLUT, _SecondLUT);
                StartCoroutine(UpdateMonoAlphaLUTRoutine());
            }
        }
    }

    public void Shutdown()
    {
        _FirstLUT = null;
        _SecondLUT = null;
        Alpha = 0;
        // Sends the null textures while the renderer references still exist; after they are
        // cleared below, UpdateLUT would do nothing.
        UpdateLUT();

        // Stops the per-frame alpha routines before their renderer reference becomes null.
        StopAllCoroutines();
        _vrPostRender = null;
        _monoPostRender = null;
    }

    [ContextMenu("Update LUT")]
    public void UpdateLUT()
    {
        if (bVRModeEnabled)
        {
            if (_vrPostRender != null)
                _vrPostRender.SetupLUT(_FirstLUT, _SecondLUT);
        }
        else
        {
            if (_monoPostRender != null)
                _monoPostRender.SetupLUT(_FirstLUT, _SecondLUT);
        }
    }

    private System.Collections.IEnumerator UpdateVRAlphaLUTRoutine()
    {
        while(true)
        {
            // Example: Alpha 1.3 is sent as 1, and -0.2 as 0.
            _vrPostRender.SetLUTLerpAlpha(Mathf.Clamp01(Alpha));
            yield return null;
        }
    }

    private System.Collections.IEnumerator UpdateMonoAlphaLUTRoutine()
    {
        while (true)
        {
            _monoPostRender.SetLUTLerpAlpha(Mathf.Clamp01(Alpha));
            yield return null;
        }
    }
}
