/*
 * Hits every entity within radius of the cursor's ground-plane point, as long as that point is
 * within range of the caster.
 */
using DefaultNamespace;
using UnityEngine;

namespace Gameplay.Skills
{
    public class MeleeAttack : Skill
    {
        public float radius;
        
        protected override bool Launch(Entity source)
        {
            if (Camera.main == null)
            {
                return false;
            }

            // A missing main camera, a failed plane raycast or a point beyond range all return
            // false, so Skill.Use charges neither cooldown nor mana.
            if (Helper.Instance.RaycastPlane( out Vector3 mousePos ))
            {
                if (Vector3.Distance(source.transform.position, mousePos) > range)
                {
                    return false;
                }
                Collider[] allCollidersInSphere = Physics.OverlapSphere(mousePos, radius);
                
                // Each collider is checked on its own. The caster is skipped, and every other
                // collider with an Entity takes the caster's current damage.
                for(int i = 0; i < allCollidersInSphere.Length; i++) {
                    Entity enemyEntity = allCollidersInSphere[i].GetComponent<Entity>();
                    if(enemyEntity != null && enemyEntity != source)
                    {
                        Debug.Log("Attacking at " + source.damage.Value);
                        enemyEntity.TakeDamage(source.damage.Value, source, false);
                    }
                }
                source.AnimateAttack();        
                
                return true;
            }
            return false;
        }
    }
}
