// Stand-in for the Unity engine (not Unity's code): written from the game's calls (Unity 5.5 navigation API).
namespace UnityEngine
{
    public struct NavMeshHit { }

    public struct OffMeshLinkData
    {
        public Vector3 endPos { get; internal set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        // There is no baked mesh here: every position lies on it.
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit();
            return true;
        }
    }

    // Moves straight toward its destination at its speed each frame.
    public class NavMeshAgent : Behaviour
    {
        /// <summary>
        /// acceleration and autoBraking are never read: the agent moves at full speed from its
        /// first step and halts without slowing, whereas Unity's agent speeds up and brakes with
        /// them.
        /// </summary>
        public float speed = 3.5f, angularSpeed = 120f, acceleration = 8f, stoppingDistance;
        public bool autoBraking = true, updateRotation = true;
        public Vector3 velocity;

        [System.NonSerialized] private bool _hasPath, _stopped;
        [System.NonSerialized] private Vector3 _destination;

        public Vector3 destination { get { return _hasPath ? _destination : transform.position; } set { SetDestination(value); } }
        public bool hasPath { get { return _hasPath; } }
        /// <summary>
        /// Paths are ready at once and never pending, whereas Unity may still be computing one.
        /// </summary>
        public bool pathPending { get { return false; } }
        public bool isOnNavMesh { get { return true; } }
        public bool isOnOffMeshLink { get { return false; } }
        public OffMeshLinkData currentOffMeshLinkData { get { return default(OffMeshLinkData); } }
        public Vector3 pathEndPosition { get { return destination; } }
        public float remainingDistance { get { return _hasPath ? Vector3.Distance(transform.position, _destination) : 0f; } }

        public bool SetDestination(Vector3 target)
        {
            _destination = target;
            _hasPath = true;
            Vector3 to = target - transform.position;
            velocity = _stopped || to.magnitude < stoppingDistance ? Vector3.zero : to.normalized * speed;
            return true;
        }

        public void Stop() { _stopped = true; velocity = Vector3.zero; }
        public void Resume() { _stopped = false; }
        public void ResetPath() { _hasPath = false; velocity = Vector3.zero; }

        internal override void EngineUpdate(float deltaTime)
        {
            if (!_hasPath || _stopped) { velocity = Vector3.zero; return; }
            Vector3 pos = transform.position, to = _destination - pos;
            float dist = to.magnitude;
            if (dist < stoppingDistance || dist < 1e-5f) { velocity = Vector3.zero; return; }
            Vector3 dir = to / dist;
            float step = speed * deltaTime;
            velocity = dir * speed;
            transform.position = step >= dist ? _destination : pos + dir * step;
            var flat = new Vector3(dir.x, 0f, dir.z);
            if (updateRotation && flat.sqrMagnitude > 1e-8f)
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), angularSpeed * deltaTime);
        }
    }
}
