/*
 * On each particle collision, calls Extinguish on any ExtinguishableFire found on the colliders
 * hit by this object's particle system.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleCollision : MonoBehaviour
{
    private ParticleSystem m_ParticleSystem;
    /// <summary>
    /// Reused buffer that GetCollisionEvents fills on every collision callback.
    /// </summary>
    private List<ParticleCollisionEvent> m_CollisionEvents = new List<ParticleCollisionEvent>();
    
	void Start ()
    {
        m_ParticleSystem = GetComponent<ParticleSystem>();
    }

    void OnParticleCollision(GameObject other)
    {
        // The returned count is how many entries were written; only that many are read.
        int numCollisionEvents = m_ParticleSystem.GetCollisionEvents(other, m_CollisionEvents);

        for (int i = 0; i < numCollisionEvents; i++)
        {
            ExtinguishableFire fire = m_CollisionEvents[i].colliderComponent.GetComponent<ExtinguishableFire>();

            if (fire != null)
                fire.Extinguish();
        }
    }
}
