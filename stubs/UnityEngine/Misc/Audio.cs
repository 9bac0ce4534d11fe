// Stand-in for the Unity engine (not Unity's code): written from the game's calls. No sound is made.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        [System.NonSerialized] private bool _paused;

        public void Play() { isPlaying = true; _paused = false; }
        public void Pause() { _paused |= isPlaying; isPlaying = false; }
        public void UnPause() { isPlaying |= _paused; _paused = false; }
        public void Stop() { isPlaying = _paused = false; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> _values = new Dictionary<string, float>();

        /// <summary>
        /// Any name is stored and true is returned, whereas Unity returns false for a name that is
        /// not an exposed parameter.
        /// </summary>
        public bool SetFloat(string name, float value) { _values[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return _values.TryGetValue(name, out value); }
    }
}

namespace UnityEngine.Assertions
{
    internal static class NamespacePlaceholder { }
}

namespace UnityEngine.Assertions.Must
{
    internal static class NamespacePlaceholder { }
}
