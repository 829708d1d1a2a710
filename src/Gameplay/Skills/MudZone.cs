/*
 * Drops a slowing zone at the ground point under the cursor. The point is set to height 0 before
 * the range check, and MudZoneObject handles the slow and its expiry.
 */
using DefaultNamespace;
using UnityEngine;

namespace Gameplay.Skills
{
    public class MudZone : Skill
    {
        public int slowValue;

        public MudZoneObject mudZonePrefab;

        public float duration;
        
        protected override bool Launch(Entity source)
        {
            if (Helper.Instance.RaycastGround(out RaycastHit hit))
            {
                // It is discussable if we should check that or not.
                Vector3 position = hit.point;
                position.y = 0f;
                if (Vector3.Distance(position, source.transform.position) > range)
                {
                    return false;
                }
                // Init receives the caster, so the zone can ignore it, along with duration and
                // slowValue.
                Instantiate(mudZonePrefab).Init(source, position, duration, slowValue);
                return true;
                
            }
            return false;
        }
    }
}
