/*
 * Trap variant whose trap is attached to the caster at its local origin, so it moves with the
 * caster. Each tick takes 5 from the speed of every other entity inside, so two ticks take 10.
 */
using UnityEngine;

namespace Gameplay.Skills
{
    public class SlowDownAttack : Trap
    {

        protected override TrapObject GenerateTrap(RaycastHit hit)
        {
            TrapObject trap = Instantiate(trapPrefab);
            
            trap.transform.SetParent(source.transform);
            trap.transform.localPosition = Vector3.zero;
            return trap;
        }

        protected override void OnDamageTick(TrapObject trap)
        {
            foreach (Entity entity in trap.targets)
            {
                if (entity != source)
                {
                    entity.speed.Value -= 5;
                    Debug.Log("test" + entity.speed.Value);
                }
            }
        }
    }
}
