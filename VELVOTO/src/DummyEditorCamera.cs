/*
 * Turns its own GameObject off as soon as it wakes, so the object is inactive at runtime.
 */
using UnityEngine;

public class DummyEditorCamera : MonoBehaviour {

    void Awake()
    {
        this.gameObject.SetActive(false);
    }

}
