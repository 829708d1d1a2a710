// Stand-in for Unity's ParticleSystem: play state kept; the host delivers collisions with Collide.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct ParticleCollisionEvent
    {
        public ParticleCollisionEvent(Vector3 intersection, Vector3 normal, Vector3 velocity, Component colliderComponent)
        {
            this.intersection = intersection;
            this.normal = normal;
            this.velocity = velocity;
            this.colliderComponent = colliderComponent;
        }

        public Vector3 intersection { get; }
        public Vector3 normal { get; }
        public Vector3 velocity { get; }
        public Component colliderComponent { get; }
    }

    public sealed class ParticleSystem : Component
    {
        [EngineLink] bool m_Playing, m_Paused;
        [EngineLink] readonly List<ParticleCollisionEvent> m_Collisions = new List<ParticleCollisionEvent>();

        public bool isPlaying { get { return m_Playing && !m_Paused; } }
        public bool isPaused { get { return m_Paused; } }
        public bool isStopped { get { return !m_Playing; } }

        public void Play(bool withChildren = true) { foreach (ParticleSystem p in Systems(withChildren)) { p.m_Playing = true; p.m_Paused = false; } }
        public void Stop(bool withChildren = true) { foreach (ParticleSystem p in Systems(withChildren)) p.m_Playing = p.m_Paused = false; }
        public void Pause(bool withChildren = true) { foreach (ParticleSystem p in Systems(withChildren)) p.m_Paused = p.m_Playing; }
        public void Clear(bool withChildren = true) { }

        ParticleSystem[] Systems(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }

        // Host-facing: a particle of this system hits `other` (a collider or any component of the hit object).
        // OnParticleCollision goes to the scripts of this object (with the hit object) and of the hit object (with this one);
        // GetCollisionEvents reads the event during those calls.
        public void Collide(Component other, Vector3 intersection = default, Vector3 normal = default, Vector3 velocity = default)
        {
            var e = new ParticleCollisionEvent(intersection, normal, velocity, other);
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
