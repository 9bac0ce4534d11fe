/*
 * Forwards each OnGUI pass to the Reporter on the same GameObject.
 */
using UnityEngine;

public class ReporterGUI : MonoBehaviour {

    Reporter reporter ;

    private void Awake() {
        this.reporter = gameObject.GetComponent<Reporter>();
    }

    private void OnGUI() {
        this.reporter.OnGUIDraw();
    }
}
