/*
 * Fires a fan of five poison projectiles from the caster's aim point toward the point found by
 * Helper's plane raycast. Each projectile travels range units at speed 6. A projectile that
 * touches an entity other than the caster deals baseDamage and applies a Poison effect of ticks
 * hits for poisonDamage each. Any other reported contact, such as a wall, only removes it. Launch
 * returns false and fires nothing when the raycast finds no point.
 */
using Pelrozo.Scripts.Effects;
using DefaultNamespace;
using Gameplay.Skills.Projectiles;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Skills.Effects
{
    public class PoisonFlare : Skill
    {
        public ProjectileObject poisonFlareBallPrefab;

        // Skill values
        public int baseDamage;
        public int poisonDamage;
        public int ticks;

        public float angle;
        public float width;

        protected override void Awake()
        {
            base.Awake();

            (rangeObject as SpreadLinearSpellRange)?.Init(range, width, angle, 2);
        }
            

        // We need player to aim
        override protected bool Launch(Entity source)
        {
            if (Helper.Instance.RaycastPlane(out var direction))
            {
                direction.y = 0;

                /**
                 *     ⋁ <- line Parallel to Forward Vector 
                 *    <|  <- line firedirection
                 *   /___\
                 * Draw these lines to see the 5 line result
                 */
                var playerPosition = source.aim.position;
                // Both points are flattened to y = 0, so the shot stays horizontal. After
                // normalizing, its length is exactly range; for example, a target at (3,0,4) from
                // a caster at the origin with range 10 gives (6,0,8).
                playerPosition.y = 0;
                var firedirection = (direction - playerPosition); // ignore y axis on aim
                firedirection.Normalize();
                firedirection = firedirection * range;
                
                // Compute the rotations, negative/positive angle
                var rotationL = Quaternion.Euler(0, -angle, 0);
                var rotationR = Quaternion.Euler(0, angle, 0);

                // Fire actual projectiles
                Fire(firedirection);
                // Applying a rotation twice doubles its angle. With angle 15, the five shots go
                // out at -30, -15, 0, 15 and 30 degrees around the aim direction.
                Fire(rotationL * firedirection);
                Fire(rotationL * rotationL * firedirection);
                Fire(rotationR * firedirection);
                Fire(rotationR * rotationR * firedirection);

                SfxManager.Instance.Play3DFromSFXList(1, source.transform);                

                return true;
            }
            
            return false;
        }

        void Fire(Vector3 direction)
        {
            var ball = Instantiate(poisonFlareBallPrefab);
            // The destination is the aim point plus the scaled direction, so an unblocked
            // projectile flies range units and then destroys itself.
            ball.Init(source.aim.position, source.aim.position + direction, 6f, OnProjectileTouch);
        }

        protected void OnProjectileTouch(ProjectileObject projectile, GameObject collided)
        {
            var entity = collided.GetComponent<Entity>();
            // The projectile starts at the caster's aim point and may overlap the caster.
            // Returning before Remove lets it keep flying past its owner.
            if(entity == source)
            {
                return;
            }
            
            // Damage enemy, should break if target is not an entity
            if(entity != null)
            {
                entity.TakeDamage(baseDamage, source, false);

                // Apply poison damage
                var poison = new Pelrozo.Scripts.Effects.Poison(ticks, poisonDamage);
                entity.ApplyEffect(poison, source);
            }
            // Reached for walls and non-entity objects too, so any contact other than the caster
            // ends the projectile.
            projectile.Remove();
        }
    }
}
