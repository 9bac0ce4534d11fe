/*
 * Singleton camera holder that survives scene loads. Awake registers it, keeps it across loads,
 * additively loads the Cardboard camera rig scene and records the starting build index. Scenes
 * attach it with UpdatedParent and detach it with ReleaseCamera. Both Start and UpdatedParent
 * switch VR mode off when an object tagged GameManagers exists and ScreenManager asks for non-VR
 * play.
 */
using System.Collections;
using TorbeDor;
using UnityEngine;
using UnityEngine.SceneManagement;
using DalvarenMessageEvents;

public class PersistentCameraManager : Singleton<PersistentCameraManager> {

    #region Properties

    [HideInInspector]public GameObject VRCameraRig;
    [HideInInspector]public VRCameraHelper VRCameraHelper;
    [HideInInspector]public Camera MainCamera;

    #endregion

    #region Private Members

    private int _startLevelID;

    #endregion

    #region Methods

    public void DeleteVRCameraRig()
    {
        if (VRCameraRig != null)
        {
            Destroy(VRCameraRig);
            VRCameraRig = null;
        }
    }

    public void UpdatedParent(Transform newParent)
    {
        // SetParent with false keeps the local transform, which is then zeroed so the camera sits
        // exactly on the new parent.
        this.gameObject.transform.SetParent(newParent, false);
        this.transform.localPosition = Vector3.zero;
        this.transform.localRotation = Quaternion.identity;
        // Recenters the Cardboard view after the move so the new pose starts facing forward.
        Cardboard.SDK.Recenter();
        GameObject managers = GameObject.FindGameObjectWithTag("GameManagers");
        if (managers != null && ScreenManager.Instance.PlayInNonVR)
        {
            if (VRCameraHelper != null)
            {
                VRCameraHelper.VRModeEnabled = false;
            }
        }
    }

    #endregion

    #region Initialization

    void Awake()
    {
        this.RegisterSingleton(this);
        // DontDestroyOnLoad on the component keeps its whole GameObject, which has to be a root
        // object for this to take effect.
        GameObject.DontDestroyOnLoad(this);
     
        Debug.LogWarning("PERSISTENT CAMERA AWAKE");
        SceneManager.LoadScene("Cardboard_CameraRig", LoadSceneMode.Additive);
        _startLevelID = SceneManager.GetActiveScene().buildIndex;
	}

    IEnumerator Start()
    {
        // Waits a frame so the rig scene loaded in Awake has woken and set VRCameraHelper.
        yield return null;

        var managers = GameObject.FindGameObjectWithTag("GameManagers");
        if (managers != null)
        {
            if (ScreenManager.Instance.PlayInNonVR)
            {
                VRCameraHelper.VRModeEnabled = false;
            }
        }

    }

    public void ReleaseCamera()
    {
        if (Instance != null)
        {
            Instance.transform.parent = null;
            // Setting parent keeps the world pose, so the local scale now holds the former world
            // scale; it is reset to one.
            this.transform.localScale = Vector3.one;
        }
    }

    void OnDestroy()
    {
        Debug.LogWarning("Persistent camera destroyed.");
    }

    #endregion

}
