/*
 * Trap variant that places the trap prefab at the ground point under the cursor. On each tick it
 * deals tickDamage to each entity inside the trap except the caster.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Gameplay.Skills
{
    public class FireTrap : Trap
    {
        public int tickDamage;

        protected override TrapObject GenerateTrap(RaycastHit hit)
        {
            TrapObject fire = Instantiate(trapPrefab);
            fire.transform.position = hit.point;
            return fire;
        }

        protected override void OnDamageTick(TrapObject trap)
        {
            foreach (Entity entity in trap.targets)
            {
                if (entity != source)
                {
                    entity.TakeDamage(tickDamage, source, false);
                }
            }
        }
    }
}
