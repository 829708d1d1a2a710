/*
 * Places a delayed bomb on the ground under the cursor. Launch fails if the cursor misses the
 * ground or the point is farther than range from the caster. Otherwise it spawns a BombObject that
 * calls OnBombExplode after timer seconds. The explosion damages entities found within bombRadius,
 * except the caster, and then spawns explosion graphics that are destroyed after destroyTimeout.
 */
using System.Collections;
using DefaultNamespace;
using UnityEngine;

namespace Gameplay.Skills
{
    public class Bomb : Skill
    {
        public BombObject bombObject;
        public GameObject explosionPrefab;

        public float destroyTimeout;

        public float timer;
        public int damage;
        public float bombRadius;
        
        protected override bool Launch(Entity source)
        {
            if (Helper.Instance.RaycastGround(out RaycastHit hit))
            {
                Vector3 point = hit.point;
                point.y = 0;

                // The distance uses the caster's full position, including its height. Example: a
                // caster at (0,0,0) and a point at (6,0,8) give 10, which passes when range is 10
                // because only greater values fail.
                if (Vector3.Distance(point, source.transform.position) > range)
                {
                    return false;
                }
                
                var bomb = Instantiate(bombObject);
                bomb.Init(point, OnBombExplode, timer);
                return true;
            }

            return false;
        }

        private void OnBombExplode(BombObject bomb)
        {
            // Every collider in the sphere is checked, and the caster is skipped by entity
            // comparison.
            Collider[] hits = Physics.OverlapSphere(bomb.transform.position, bombRadius);

            foreach (var hit in hits)
            {
                var hitEntity = hit.GetComponent<Entity>();
                if (hitEntity != null && hitEntity != source)
                {
                    hitEntity.TakeDamage(damage, source);
                }
            }
            
            GameObject explosion = Instantiate(explosionPrefab);
            explosion.transform.position = bomb.transform.position;
            StartCoroutine(DestroyGfx(explosion));
        }

        private IEnumerator DestroyGfx(GameObject gfx)
        {
            yield return new WaitForSeconds(destroyTimeout);
            Destroy(gfx);
        }
    }
}
