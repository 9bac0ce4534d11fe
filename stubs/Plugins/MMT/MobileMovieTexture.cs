// Stand-in for the Mobile Movie Texture plugin (not its code): written from the game's calls.
// Nothing is decoded: the play position runs on the engine's clock; the host sets the movie's Length.
using UnityEngine;

namespace MMT
{
    public class MobileMovieTexture : MonoBehaviour
    {
        public bool playAutomatically = true;
        public double Length;
        public bool Pause;
        public double PlayPosition;
        private bool _playing;

        public bool IsPlaying
        {
            get { return _playing && !Pause; }
        }

        public bool HasFinishedPlayback
        {
            get { return Length > 0 && PlayPosition >= Length; }
        }

        public void Play()
        {
            _playing = true;
            if (HasFinishedPlayback)
                PlayPosition = 0;
        }

        private void Start()
        {
            if (playAutomatically)
                Play();
        }

        private void Update()
        {
            if (!IsPlaying)
                return;
            PlayPosition += Time.deltaTime;
            if (HasFinishedPlayback)
            {
                PlayPosition = Length;
                _playing = false;
            }
        }
    }
}
