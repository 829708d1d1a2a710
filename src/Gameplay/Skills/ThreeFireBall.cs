/*
 * Fires three projectiles from the caster's aim point along the same horizontal line toward the
 * cursor, range units long. Each deals baseDamage to the first entity other than the caster that
 * it touches.
 */
using DefaultNamespace;
using Gameplay.Skills.Projectiles;
using UnityEngine;

namespace Gameplay.Skills
{
    public class ThreeFireBall : Skill
    {
        public ProjectileObject fireBallPrefab;
        public int baseDamage;
        
        protected override void RequestedStart()
        {
            // The width is set after base.RequestedStart because LinearSpellRange.Mount resets it
            // to 1.
            base.RequestedStart();
            var lineMount = rangeObject as Gameplay.Skills.Ranges.LinearSpellRange;
            lineMount?.SetWidth(0.2f);
        }

        protected override bool Launch(Entity source)
        {
            Helper helper = Helper.Instance;
            if (helper.RaycastPlane(out Vector3 mousePos))
            {
                mousePos.y = 0;
                Vector3 pos = source.aim.position;
                pos.y = 0;
                Vector3 direction = mousePos - pos;
                direction.Normalize();
                // Example: range 8 with the cursor 3 units away still gives an 8-unit vector,
                // because it is normalized first.
                direction *= range;
                
                Debug.Log("Boule 1");
                // The three calls share start and end points and differ only in the third argument
                // passed to Init.
                Instantiate(fireBallPrefab).Init(source.aim.position, source.aim.position + direction, 6f, OnProjectileTouch);
                Debug.Log("Boule 2");
                Instantiate(fireBallPrefab).Init(source.aim.position,source.aim.position + direction, 5f, OnProjectileTouch);
                Debug.Log("Boule 3");
                Instantiate(fireBallPrefab).Init(source.aim.position, source.aim.position + direction, 4f, OnProjectileTouch);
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
                entity.TakeDamage(baseDamage, source, false);
            }
            // Contact with anything but the caster removes the ball.
            projectile.Remove();
        }
    }
}
