/*
 * Damage aura around the caster. Launch shows the flame visual on the caster and starts two
 * coroutines: one damages each entity within range every frequency seconds, and the other ends the
 * aura after duration. Both handles are kept so that a new launch can stop the running pair.
 */
using System.Collections;
using UnityEngine;

namespace Gameplay.Skills
{
    public class SurroundingFlames : Skill
    {
        public float frequency;

        public int damage;

        public float duration;

        public GameObject gfx;
        
        private Coroutine tickCoroutine;

        private Coroutine clearCoroutine;

        protected override void Awake()
        {
            base.Awake();
            // The prefab reference is replaced by one scene instance, sized to range and hidden
            // until launch.
            gfx = Instantiate(gfx);
            gfx.transform.localScale = Vector3.one * range;
            gfx.SetActive(false);
        }

        protected override bool Launch(Entity source)
        {
            // Launching again before expiry stops the running flames and starts them anew.
            if (tickCoroutine != null)
            {
                StopCoroutine(tickCoroutine);
                StopCoroutine(clearCoroutine);
            }
            tickCoroutine = StartCoroutine(TickCoroutine());
            clearCoroutine = StartCoroutine(ClearCoroutine());
            gfx.SetActive(true);
            // Parenting makes the visual follow the caster, and it stays parented after it is
            // hidden.
            gfx.transform.parent = source.transform;
            gfx.transform.localPosition = Vector3.zero;

            return true;
        }

        private IEnumerator TickCoroutine()
        {
            while (true)
            {
                // The first tick happens at launch. With duration 3 and frequency 1, ticks fall at
                // 0, 1 and 2 seconds, plus one at 3 only if this coroutine resumes before
                // ClearCoroutine.
                Collider[] colliders = Physics.OverlapSphere(source.transform.position, range);
                foreach (Collider collider in colliders)
                {
                    Entity entity = collider.GetComponent<Entity>();
                    if (entity == null || entity == source)
                    {
                        continue;
                    }
                    
                    entity.TakeDamage(damage, source, false);
                }
                yield return new WaitForSeconds(frequency);
            }
        }

        private IEnumerator ClearCoroutine()
        {
            yield return new WaitForSeconds(duration);
            if (tickCoroutine != null)
            {
                StopCoroutine(tickCoroutine);
                // A null handle tells the next Launch there is nothing to stop.
                tickCoroutine = null;
                gfx.SetActive(false);
            }
        }
    }
}
