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
            public float rotation { get; set; }
            public float angularVelocity { get; set; }
            public Color color { get; set; }
            public float lifetime { get; set; }
            public float startLifetime { get; set; }
        }

        public float emissionRate = 10f;
        public bool enableEmission = true;
        public bool loop = true;
        public bool playOnAwake = true;
        public float duration = 5f;
        public float startLifetime = 5f;
        public float startSpeed = 5f;
        public float startSize = 1f;
        public Color startColor = Color.white;
        List<Particle> particles = new List<Particle>();
        bool playing, paused;
        float playTime, toEmit;

        public bool isPlaying { get { return playing && !paused; } }
        public int particleCount { get { return particles.Count; } }

        public void Play() { Play(true); }
        public void Play(bool withChildren) { ForTree(withChildren, p => { p.playing = true; p.paused = false; }); }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { ForTree(withChildren, p => { p.playing = p.paused = false; p.playTime = 0f; }); }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { ForTree(withChildren, p => { if (p.playing) p.paused = true; }); }
        public void Clear() { Clear(true); }
        public void Clear(bool withChildren) { ForTree(withChildren, p => p.particles.Clear()); }
        public void Simulate(float t) { Simulate(t, true, true); }
        public void Simulate(float t, bool withChildren, bool restart)
        {
            ForTree(withChildren, p => { if (restart) { p.particles.Clear(); p.playTime = 0f; } p.playing = true; p.paused = true; p.Step(t); });
        }

        void ForTree(bool withChildren, System.Action<ParticleSystem> act)
        {
            if (!withChildren) { act(this); return; }
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) act(p);
        }

        public void Emit(int count)
        {
            for (int i = 0; i < count; i++)
                particles.Add(new Particle { position = transform.position, velocity = Random.onUnitSphere * startSpeed, size = startSize,
                    color = startColor, lifetime = startLifetime, startLifetime = startLifetime });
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
                p.position += p.velocity * dt;
                if (p.lifetime <= 0f) particles.RemoveAt(i); else particles[i] = p;
            }
            if (!playing) return;
            playTime += dt;
            if (!loop && playTime >= duration) { playing = false; return; }
            if (enableEmission)
            {
                toEmit += emissionRate * dt;
                int n = (int)toEmit;
                toEmit -= n;
                Emit(n);
            }
        }

        void IFrameAdvance.Advance(float dt) { if (!paused) Step(dt); }

        internal override void BecameActive() { if (playOnAwake) { playing = true; paused = false; } }

        internal override void AfterClone(Component source) { particles = new List<Particle>(((ParticleSystem)source).particles); }
    }
}
