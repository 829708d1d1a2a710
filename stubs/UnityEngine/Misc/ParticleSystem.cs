// Stand-in for Unity's ParticleSystem: play state kept; while it plays, its particles fly startSpeed units a second for
// startLifetime seconds and every collider they reach gets the system's collision (Collide), each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct ParticleCollisionEvent
    {
        public ParticleCollisionEvent(Component colliderComponent)
        {
            this.colliderComponent = colliderComponent;
        }

        public Component colliderComponent { get; }
    }

    public sealed class ParticleSystem : Component
    {
        [EngineLink] bool m_Playing;
        [EngineLink] readonly List<ParticleCollisionEvent> m_Collisions = new List<ParticleCollisionEvent>();

        [EngineLink] float m_PlayingTime;
        public float startSpeed;
        public float startLifetime;

        public bool isPlaying { get { return m_Playing; } }

        // Host-facing: one frame of the particles' flight; particles with no speed reach nothing.
        internal void Simulate(float dt)
        {
            if (!m_Playing || !gameObject.IsLive)
            {
                m_PlayingTime = 0;
                return;
            }
            m_PlayingTime += dt;
            if (startSpeed <= 0) return;
            foreach (Collider collider in Physics.OverlapSphere(transform.position, startSpeed * Mathf.Min(m_PlayingTime, startLifetime)))
                if (collider.gameObject != gameObject && !collider.isTrigger) Collide(collider);
        }

        // With the children's systems, as Unity's default.
        public void Play() { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.m_Playing = true; }
        public void Stop() { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.m_Playing = false; }

        // A particle of this system hits the collider `other`.
        // OnParticleCollision goes to the scripts of this object (with the hit object) and of the hit object (with this one);
        // GetCollisionEvents reads the event during those calls.
        void Collide(Collider other)
        {
            var e = new ParticleCollisionEvent(other);
            m_Collisions.Add(e);
            try
            {
                Host.SendToScripts(gameObject, "OnParticleCollision", other.gameObject);
                Host.SendToScripts(other.gameObject, "OnParticleCollision", gameObject);
            }
            finally
            {
                m_Collisions.Remove(e);
            }
        }

        public int GetCollisionEvents(GameObject go, List<ParticleCollisionEvent> collisionEvents)
        {
            collisionEvents.Clear();
            foreach (ParticleCollisionEvent e in m_Collisions)
                if (e.colliderComponent != null && e.colliderComponent.gameObject == go) collisionEvents.Add(e);
            return collisionEvents.Count;
        }
    }
}
