// Stand-in for the Unity engine: ParticleSystem (a kept list of particles that move and expire).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component, IFrameAdvance
    {
        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float size { get; set; }
            public float lifetime { get; set; }
        }

        // Loops and plays on awake, as Unity's defaults.
        public bool playOnAwake = true;
        public float emissionRate = 10f;
        public float startLifetime = 5f;
        public float startSpeed = 5f;
        public float startSize = 1f;
        List<Particle> particles = new List<Particle>();
        bool playing;
        float toEmit;

        public bool isPlaying { get { return playing; } }
        public int particleCount { get { return particles.Count; } }

        // Each acts on the child systems too, as Unity's do by default.
        public void Play() { ForTree(p => p.playing = true); }
        public void Stop() { ForTree(p => p.playing = false); }
        public void Clear() { ForTree(p => p.particles.Clear()); }

        void ForTree(System.Action<ParticleSystem> act)
        {
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) act(p);
        }

        public void Emit(int count)
        {
            for (int i = 0; i < count; i++)
                particles.Add(new Particle { position = transform.position, velocity = Random.onUnitSphere * startSpeed, size = startSize,
                    lifetime = startLifetime });
        }

        public int GetParticles(Particle[] buffer)
        {
            int n = System.Math.Min(buffer.Length, particles.Count);
            particles.CopyTo(0, buffer, 0, n);
            return n;
        }
        public void SetParticles(Particle[] buffer, int size)
        {
            particles.Clear();
            for (int i = 0; i < size && i < buffer.Length; i++) if (buffer[i].lifetime > 0f) particles.Add(buffer[i]);
        }

        void Step(float dt)
        {
            for (int i = particles.Count - 1; i >= 0; i--)
            {
                Particle p = particles[i];
                p.lifetime -= dt;
                // Positions are kept in world space, so particles stay behind when the system
                // moves, unlike Unity's default local simulation space, where they move with it.
                p.position += p.velocity * dt;
                if (p.lifetime <= 0f) particles.RemoveAt(i); else particles[i] = p;
            }
            if (!playing) return;
            toEmit += emissionRate * dt;
            int n = (int)toEmit;
            toEmit -= n;
            Emit(n);
        }

        void IFrameAdvance.Advance(float dt) { Step(dt); }

        internal override void BecameActive() { if (playOnAwake) playing = true; }

        internal override void AfterClone(Component source) { particles = new List<Particle>(((ParticleSystem)source).particles); }
    }
}
