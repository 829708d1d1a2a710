/*
 * Slows entities while they stand inside the zone and restores their speed when they leave or when
 * the zone expires. The entities set records who is currently slowed, so each target is slowed
 * once and restored once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Skills
{
    public class MudZoneObject : MonoBehaviour
    {
        private int slowAmount;

        private HashSet<Entity> entities;

        private Entity source;

        public void Init(Entity source, Vector3 position, float duration, int slowAmount)
        {
            this.source = source;
            transform.position = position;
            this.slowAmount = slowAmount;
            // Clear waits for duration before it reads entities, so the set is created before any
            // use.
            StartCoroutine(Clear(duration));
            entities = new HashSet<Entity>();
        }
        
        private void OnTriggerEnter(Collider other)
        {
            Entity target = other.GetComponent<Entity>();
            if (target == null || target == source)
            {
                return;
            }

            if (entities.Contains(target))
            {
                return;
            }
            
            entities.Add(target);
            // Example: speed 10 with slowAmount 3 becomes 7 inside the zone, and exit adds 3 back
            // to give 10.
            target.speed.Value -= slowAmount;
        }

        private void OnTriggerExit(Collider other)
        {
            Entity target = other.GetComponent<Entity>();
            if (target == null || target == source)
            {
                return;
            }

            if (entities.Contains(target))
            {
                target.speed.Value += slowAmount;
                entities.Remove(target);
            }
        }

        private IEnumerator Clear(float duration)
        {
            yield return new WaitForSeconds(duration);

            // Targets still inside at expiry get their speed back before the zone is destroyed.
            foreach (Entity entity in entities)
            {
                entity.speed.Value += slowAmount;
            }
            
            Destroy(gameObject);
        }
    }
}
