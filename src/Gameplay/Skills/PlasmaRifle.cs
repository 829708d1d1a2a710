/*
 * Burst weapon. Launch reads the cursor on the ground plane and starts FireBalls, which fires five
 * projectiles frequency seconds apart along the horizontal cast direction. Each ball deals damage
 * to the first entity other than the caster that it hits.
 */
using System.Collections;
using System.Collections.Generic;
using DefaultNamespace;
using Gameplay.Skills.Projectiles;
using UnityEngine;

namespace Gameplay.Skills
{
    public class PlasmaRifle : Skill
    {
        public int damage;

        public ProjectileObject plasmaBallPrefab;

        public float frequency;

        protected override bool Launch(Entity source)
        {
            if (Helper.Instance.RaycastPlane(out Vector3 mousePos))
            {
                Vector3 sourcePos = source.transform.position;
                // The direction is flattened and normalized once, so later balls keep the first
                // heading even if the cursor moves.
                Vector3 direction = mousePos - sourcePos;
                direction.y = 0f;
                direction = direction.normalized;

                // The offset from the caster to its aim point is kept instead of the aim position.
                // This way each ball starts from wherever the caster stands when it fires.
                Vector3 sourceToAim = source.aim.position - sourcePos;
                StartCoroutine(FireBalls(direction, sourceToAim));
                return true;
            }

            return false;
        }

        private IEnumerator FireBalls(Vector3 direction, Vector3 aimDirection)
        {
            for (int i = 0; i < 5; i++)
            {
                // Ends the burst early if the caster was destroyed between shots.
                if (source == null)
                {
                    break;
                }
                ProjectileObject fireBall = Instantiate(plasmaBallPrefab);
                Vector3 sourcePos = source.transform.position + aimDirection;
                
                // Each ball ends range units ahead of its start. For example, range 8 with
                // direction (1,0,0) takes a ball from (2,1,0) to (10,1,0).
                fireBall.Init(sourcePos, sourcePos + direction * range, 6f, OnProjectileTouch);

                yield return new WaitForSeconds(frequency);
            }
        }
        
        private void OnProjectileTouch(ProjectileObject proj, GameObject collided)
        {
            Entity entity = collided.GetComponent<Entity>();
            if (entity == source)
            {
                return;
            }
            if (entity != null)
            {
                entity.TakeDamage(damage, source, false);
            }
            // A wall or an enemy stops the ball.
            proj.Remove();
        }
    }
}
