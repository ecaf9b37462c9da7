// Stand-in for the Unity engine: AudioSource and AudioListener (playing state by clip length, no sound).
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour, IFrameAdvance
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;
        public bool playOnAwake = true;
        bool playing;
        float elapsed;

        public bool isPlaying { get { return playing; } }

        public void Play() { if (clip == null) return; playing = true; elapsed = 0f; }
        public void Stop() { playing = false; elapsed = 0f; }

        /// <summary>
        /// Unlike Unity, nothing is heard: playback is only a timer over clip.length, run by the
        /// size of pitch, so a negative pitch does not play backwards.
        /// </summary>
        void IFrameAdvance.Advance(float dt)
        {
            if (!playing || !enabled) return;
            elapsed += dt * Mathf.Abs(pitch);
            float len = clip != null ? clip.length : 0f;
            if (elapsed >= len)
            {
                if (loop && len > 0f) elapsed %= len;
                else if (!loop) { playing = false; elapsed = 0f; }
            }
        }

        internal override void BecameActive() { if (playOnAwake && enabled) Play(); }
        internal override void EnabledChanged(bool nowEnabled) { if (nowEnabled && playOnAwake) Play(); else if (!nowEnabled) Stop(); }
        internal override void BecameInactive() { Stop(); }
    }

    public sealed class AudioListener : Behaviour { }
}
