/*
 * Delayed frontal slash. Launch takes the horizontal direction from the caster to the cursor and
 * plays the attack animation. After delay, it damages every entity except the caster inside a box
 * in front of where the caster stood at launch.
 */
using System.Collections;
using DefaultNamespace;
using Gameplay.Skills.Ranges;
using UnityEngine;

namespace Gameplay.Skills
{
    public class SwordHit : Skill
    {
        public float width;
        public float delay;
        public int damage;
        
        protected override void Awake()
        {
            base.Awake();
            (rangeObject as LinearSpellRange)?.SetWidth(width);
        }

        protected override bool Launch(Entity source)
        {
            if (Helper.Instance.RaycastPlane(out Vector3 mousePos))
            {
                Vector3 sourcePos = source.transform.position;
                Vector3 direction = mousePos - sourcePos;
                direction.y = 0f;
                direction.Normalize();
                
                source.AnimateAttack();

                // Position and direction are captured now, so the box does not follow the caster
                // or the cursor during the delay.
                StartCoroutine(ApplyDamages(sourcePos, direction));
                return true;
            }

            return false;
        }

        private IEnumerator ApplyDamages(Vector3 position, Vector3 direction)
        {
            yield return new WaitForSeconds(delay);
            if (this.source != null)
            {
                Quaternion quaternion = Quaternion.FromToRotation(Vector3.forward, direction);
                // The box is centered half the range ahead and turned so its length runs along the
                // direction. With range 4 and width 2 it is 2 wide, 4 tall and 4 long.
                Collider[] colliders = Physics.OverlapBox(position + range * 0.5f * direction,
                    new Vector3(width * 0.5f, 2, range * 0.5f), quaternion);
                foreach (Collider collider in colliders)
                {
                    Entity entity = collider.GetComponent<Entity>();
                    if (entity == null || entity == source)
                    {
                        continue;
                    }

                    entity.TakeDamage(damage, source, false);
                }
            }
        }
    }
}
