/*
 * Live trap that tracks the entities inside its trigger and calls the skill's tick callback on a
 * schedule until its duration ends, then destroys itself. targets includes the caster if it
 * enters, so the callbacks skip it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Skills
{
    public class TrapObject : MonoBehaviour
    {
        private Entity source;
        private Action<TrapObject> onDamageTick;
        
        public HashSet<Entity> targets = new HashSet<Entity>();

        void Update()
        {
        }

        public void Init(Entity source, Action<TrapObject> onDamageTick, float duration, float frequency)
        {
            this.source = source;
            this.onDamageTick = onDamageTick;
            StartCoroutine(SetTrap(duration, frequency));
        }

        private IEnumerator SetTrap(float duration, float frequency)
        {
            // The tick loop starts at once, so the first tick fires right away. Duration 3 and
            // frequency 1 give ticks at 0, 1 and 2 seconds, then the loop stops and the object is
            // destroyed.
            Coroutine damageCoroutnine = StartCoroutine(SetDamageTrap(frequency));
            yield return new WaitForSeconds(duration);
            StopCoroutine(damageCoroutnine);
            
            Destroy(gameObject);
        }

        private void OnTriggerEnter(Collider other)
        {
            Debug.Log("Entity entered");
            Entity entity = other.GetComponent<Entity>();
            if (entity != null)
            {
                Debug.Log("It is actually an entity !");
                // The HashSet ignores a second entry for the same entity, such as one from another
                // of its colliders.
                targets.Add(entity);
            }
        }
        
        private void OnTriggerExit(Collider other)
        {
            Entity entity = other.GetComponent<Entity>();
            if (entity != null)
            {
                targets.Remove(entity);
            }
        }

        private IEnumerator SetDamageTrap(float frequency)
        {
            while (true)
            {
                Debug.Log("OnDamageTick");
                onDamageTick.Invoke(this);
                yield return new WaitForSeconds(frequency);                
            }
        }
    }
}
