/*
 * Makes sure a scene has the persistent camera and places it. Awake loads the PersistentCamera
 * scene additively when no object tagged PersistentCamera exists. One frame later, Start either
 * parents the camera under CameraParent or copies CameraParent's world position and rotation.
 */
using System.Collections;
using System.Collections.Generic;
using TorbeDor;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneHelper : MonoBehaviour {

    #region Properties

    public Character DefaultSceneCharacter;
    public Transform CameraParent;
    public GameObject MaterialControlVolumeObject;
    public bool AttachCameraAsChild = true;

    #endregion

    #region Initialization

    void Awake()
    {
        GameObject persistentCamera = GameObject.FindWithTag("PersistentCamera");

        if (persistentCamera == null)
        {
            SceneManager.LoadScene("PersistentCamera", LoadSceneMode.Additive);
        }
    }

    IEnumerator Start()
    {
        // Additive scene loads finish on a later frame, so the tag lookup below waits one frame.
        yield return null;

        GameObject persistentCamera = GameObject.FindWithTag("PersistentCamera");
        if (persistentCamera != null)
        {
            if (AttachCameraAsChild)
            {
                PersistentCameraManager.Instance.UpdatedParent(CameraParent);
            }
            else
            {
                PersistentCameraManager.Instance.transform.position = CameraParent.transform.position;
                PersistentCameraManager.Instance.transform.rotation = CameraParent.transform.rotation;
            }
        }
    }
    #endregion
}
