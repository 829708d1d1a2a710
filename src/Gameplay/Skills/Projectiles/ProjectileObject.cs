/*
 * Moves a projectile in a coroutine toward a destination at a fixed speed and destroys it on
 * arrival. Trigger contacts with Attackable- or Wall-tagged objects go to the callback, which may
 * call Remove. Call Init right after instantiating, since it sets the parent, position and
 * callback and starts the movement.
 */
using System.Collections;
using System;
using UnityEngine;

namespace Gameplay.Skills.Projectiles
{
    public class ProjectileObject : MonoBehaviour
    {
        public float speed;

        private Action<ProjectileObject, GameObject> onCollideObject;
        protected Coroutine moveCoroutine;

        public void Init(Vector3 origin, Vector3 destination, float speed, Action<ProjectileObject, GameObject> onCollideObject )
        {
            transform.parent = LevelManager.Instance.MiscContainer.transform;
            transform.position = origin;
            this.onCollideObject = onCollideObject;
            moveCoroutine = StartCoroutine(GoTo(origin, destination, speed));
        }

        private IEnumerator GoTo(Vector3 origin, Vector3 destination, float speed)
        {
            while(true) {
                // MoveTowards never overshoots. Once the destination is reached, the next step
                // equals the current position and the loop ends.
                var next  = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);

                // Can't move anymore = reached destination
                if (next == transform.position) break;
                transform.position = next;
                yield return null;
            }

            Destroy(gameObject);            
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Attackable") || other.CompareTag("Wall"))
            {
                onCollideObject.Invoke(this, other.gameObject);
            }
        }

        public void Remove()
        {
            StopCoroutine(moveCoroutine);
            Destroy(gameObject);
        }
    }
}
