// Stand-in for the Unity engine (not Unity's code): written from the game's calls.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }
}
