// Stand-in for the Vuforia SDK (not its code): written from the game's calls.
// Nothing is tracked until the host reports a status change with ReportStatus.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status
        {
            NOT_FOUND,
            DETECTED,
            TRACKED,
            EXTENDED_TRACKED
        }

        public string TrackableName;
        private readonly List<ITrackableEventHandler> _handlers = new List<ITrackableEventHandler>();

        public Status CurrentStatus { get; private set; }

        public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
        {
            _handlers.Add(handler);
        }

        public void ReportStatus(Status newStatus)
        {
            Status previous = CurrentStatus;
            if (previous == newStatus)
                return;
            CurrentStatus = newStatus;
            foreach (var handler in _handlers.ToArray())
                handler.OnTrackableStateChanged(previous, newStatus);
        }
    }

    public abstract class CylinderTargetAbstractBehaviour : TrackableBehaviour
    {
    }

    public abstract class WordAbstractBehaviour : TrackableBehaviour
    {
    }

    public abstract class BackgroundPlaneAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class CloudRecoAbstractBehaviour : MonoBehaviour
    {
    }

    public class WireframeBehaviour : MonoBehaviour
    {
    }
}
