/*
 * Fires three projectiles in a fan from the caster's aim point: one toward the cursor and two
 * turned by plus and minus angle around the vertical axis, each reaching range units. A hit deals
 * baseDamage plus the caster's damage applied with ratio.
 */
using DefaultNamespace;
using Gameplay.Skills.Projectiles;
using UnityEngine;

namespace Gameplay.Skills
{
    public class ThreeArrows : Skill
    {
        public ProjectileObject fireBallPrefab;
        public float angle;
        public float width;
        public int baseDamage;
        public float ratio;

        protected override void Awake()
        {
            // After the base creates the indicator, Init with a count of 1 gives it a center line
            // and one line on each side, matching the three projectiles.
            base.Awake();
            (rangeObject as SpreadLinearSpellRange)?.Init(range, width, angle, 1);

        }

        protected override bool Launch(Entity source)
        {
            Helper helper = Helper.Instance;
            if (helper.RaycastPlane(out Vector3 mousePos))
            {
                // Both points are set to height 0 so the direction stays horizontal. If the cursor
                // lies straight under the aim point, the direction is zero and all three end
                // points equal the start.
                mousePos.y = 0;
                Vector3 pos = source.aim.position;
                pos.y = 0;
                Vector3 direction = mousePos - pos;
                direction.Normalize();
                direction *= range;
                Quaternion rotLeft = Quaternion.Euler(0, angle, 0);
                Quaternion rotRight = Quaternion.Euler(0, -angle, 0);
                
                // Example: range 10 and angle 20 put the side end points 10 units from the aim
                // point, 20 degrees on either side of the center one.
                Vector3 directionLeft = rotLeft * direction;
                Vector3 directionRight = rotRight * direction;
                
                
                
                Debug.Log("Boule 1");
                
                // The start is the aim point with its height kept, so each end point sits at that
                // same height.
                Instantiate(fireBallPrefab, Vector3.zero, rotLeft * source.transform.rotation).Init(source.aim.position, source.aim.position + directionLeft, 5f, OnProjectileTouch);
                Debug.Log("Boule 2");
                

                Instantiate(fireBallPrefab, Vector3.zero, rotRight * source.transform.rotation).Init(source.aim.position,source.aim.position + directionRight, 5f, OnProjectileTouch);
                Debug.Log("Boule 3");
                
                Instantiate(fireBallPrefab, Vector3.zero, source.transform.rotation).Init(source.aim.position, source.aim.position + direction, 5f, OnProjectileTouch);
                return true;
            }
            return false;
        }

        protected void OnProjectileTouch(ProjectileObject projectile, GameObject collided)
        {
            Entity entity = collided.GetComponent<Entity>();
            if (entity == source)
            {
                return;
            }
            if(entity != null)
            {
                entity.TakeDamage(baseDamage + source.damage.Apply(ratio), source, false);
            }
            // Any contact except the caster removes the projectile.
            projectile.Remove();
        }
    }
}
