/*
 * Pushes away every entity within range of the caster. Each one takes damage once and is then
 * moved along the line from the caster to the entity for repulsionDuration seconds.
 */
using System.Collections;
using UnityEngine;

namespace Gameplay.Skills
{
    public class RepulsionAttack : Skill
    {
        public int damage;
        public float repulsionDuration;
        public float repulsionSpeed;
        
        protected override bool Launch(Entity source)
        {
            Collider[] allCollidersInSphere = Physics.OverlapSphere(source.transform.position, range);
            for(int i = 0; i < allCollidersInSphere.Length; i++) {
                Entity entity = allCollidersInSphere[i].GetComponent<Entity>();
                if(entity != null && entity != source)
                {
                    StartCoroutine(RepulseEnemy(entity));
                }
            }
            return true;
        }

        private IEnumerator RepulseEnemy(Entity entity)
        {
            // The direction is fixed at cast time. An entity exactly at the caster's position gets
            // a zero vector and does not move.
            Vector3 direction = entity.transform.position - source.transform.position;
            direction.Normalize();
            float start = Time.time;
            entity.TakeDamage(damage, source, false);
            while (Time.time < start + repulsionDuration)
            {
                if (entity == null)
                {
                    yield break;
                }
                // The entity moves about repulsionSpeed times repulsionDuration, so speed 10 for
                // 0.3 seconds gives about 3 units. The vector is not flattened, so a height
                // difference also pushes vertically.
                entity.SetPosition(entity.transform.position + Time.deltaTime * repulsionSpeed * direction);
                yield return null;
            }
        }
    }
}
