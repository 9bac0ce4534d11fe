/*
 * Shows or hides everything under a tracked target according to its tracking status. At Start it
 * registers itself with the TrackableBehaviour on the same object. On every status change it turns
 * on the renderers, colliders and wireframe behaviours in its children when the target is detected
 * or tracked, and turns them all off for any other status.
 */
using UnityEngine;

namespace Vuforia
{
    public class WireframeTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
    {
        private TrackableBehaviour mTrackableBehaviour;
        
        private void Start()
        {
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();
            // If there is no TrackableBehaviour, nothing is registered and the children never get
            // toggled by tracking.
            if (mTrackableBehaviour)
            {
                mTrackableBehaviour.RegisterTrackableEventHandler(this);
            }
        }

        public void OnTrackableStateChanged(
            TrackableBehaviour.Status previousStatus,
            TrackableBehaviour.Status newStatus)
        {
            // Only these two statuses count as found; every other status, including any not
            // listed, goes to the lost path.
            if (newStatus == TrackableBehaviour.Status.DETECTED ||
                newStatus == TrackableBehaviour.Status.TRACKED)
            {
                OnTrackingFound();
            }
            else
            {
                OnTrackingLost();
            }
        }
        
        private void OnTrackingFound()
        {
            // Passing true also collects components on inactive children, so objects under
            // disabled parents are switched as well.
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
            WireframeBehaviour[] wireFrameComponents = GetComponentsInChildren<WireframeBehaviour>(true);

            // Enable rendering:
            foreach (Renderer component in rendererComponents)
                component.enabled = true;

            // Enable colliders:
            foreach (Collider component in colliderComponents)
                component.enabled = true;

            // Enable wireframe
            foreach (WireframeBehaviour component in wireFrameComponents)
                component.enabled = true;

            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
        }
        
        private void OnTrackingLost()
        {
            // Searches the same three component types as the found path, so the two paths always
            // toggle the same set.
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
            WireframeBehaviour[] wireFrameComponents = GetComponentsInChildren<WireframeBehaviour>(true);

            // Disable rendering:
            foreach (Renderer component in rendererComponents)
                component.enabled = false;

            // Disable colliders:
            foreach (Collider component in colliderComponents)
                component.enabled = false;

            // Disable wireframe
            foreach (WireframeBehaviour component in wireFrameComponents)
                component.enabled = false;

            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
        }
    }
}
