// Stand-in for the Unity engine: Animation and AnimationState (clips by name, time moved on by frames, the clips' events sent as it passes them).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationState
    {
        internal Animation owner;
        public string name { get; set; }
        public AnimationClip clip { get; internal set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public bool enabled { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        internal void Advance(float dt)
        {
            if (!enabled) return;
            float from = time;
            time += dt * speed;
            float len = length;
            if (owner.wrapMode == WrapMode.Loop)
            {
                if (len > 0f && (time >= len || time < 0f)) { Send(from, len); from = 0f; time = ((time % len) + len) % len; }
                Send(from, time);
            }
            else if ((speed >= 0f && time >= len) || (speed < 0f && time <= 0f)) { Send(from, float.MaxValue); enabled = false; time = 0f; }
            else Send(from, time);
        }

        // As Unity does, each event passed in this frame calls its method on the animated object's scripts.
        void Send(float from, float to)
        {
            if (clip == null) return;
            foreach (AnimationEvent e in clip.events.ToArray())
                if (e.time >= from && e.time < to) owner.gameObject.SendMessage(e.functionName);
        }
    }

    public sealed class Animation : Behaviour, IEnumerable, IFrameAdvance
    {
        public AnimationClip clip;
        public WrapMode wrapMode;
        List<AnimationState> states = new List<AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                if (clip != null && name == clip.name) Ensure(clip, clip.name);
                foreach (AnimationState s in states) if (s.name == name) return s;
                return null;
            }
        }

        AnimationState Ensure(AnimationClip c, string name)
        {
            foreach (AnimationState s in states) if (s.name == name) return s;
            var st = new AnimationState { owner = this, clip = c, name = name };
            states.Add(st);
            return st;
        }

        public void AddClip(AnimationClip clip, string newName) { Ensure(clip, newName).clip = clip; }

        public bool isPlaying { get { return states.Exists(s => s.enabled); } }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string name)
        {
            AnimationState st = this[name];
            if (st == null) { Debug.LogError("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
            foreach (AnimationState s in states) if (s != st && s.enabled) { s.enabled = false; s.time = 0f; }
            st.enabled = true;
            return true;
        }
        /// <summary>
        /// There is no blending in this stub: the state switches at once, whereas Unity fades the
        /// weights over the fade length.
        /// </summary>
        public void CrossFade(string name) { Play(name); }
        public void CrossFade(string name, float fadeLength) { Play(name); }

        public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; } }
        public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0f; } }
        public void Rewind() { foreach (AnimationState s in states) s.time = 0f; }
        /// <summary>
        /// This does nothing here; Unity applies the current state of each animation to the object
        /// at once.
        /// </summary>
        public void Sample() { }

        public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

        void IFrameAdvance.Advance(float dt)
        {
            if (!enabled) return;
            foreach (AnimationState s in states.ToArray()) s.Advance(dt);
        }

        // Plays automatically, as Unity's default.
        public bool playAutomatically = true;
        internal override void BecameActive() { if (enabled && playAutomatically && clip != null) Play(); }

        internal override void AfterClone(Component source)
        {
            states = new List<AnimationState>();
            foreach (AnimationState s in ((Animation)source).states)
                states.Add(new AnimationState { owner = this, clip = s.clip, name = s.name, speed = s.speed });
        }
    }
}
