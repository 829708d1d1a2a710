/*
 * Fuse for a placed bomb. Init positions it and starts a countdown; when it ends, the callback
 * receives the bomb and the object is destroyed.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Gameplay.Skills
{
    public class BombObject : MonoBehaviour
    {
        private Action<BombObject> callback;
        
        public void Init(Vector3 position, Action<BombObject> callback, float timer)
        {
            transform.position = position;
            this.callback = callback;
            StartCoroutine(Fuse(timer));
        }

        private IEnumerator Fuse(float timer)
        {
            yield return new WaitForSeconds(timer);
            
            // The callback runs before Destroy, so it can still read the bomb's position.
            callback?.Invoke(this);
            Destroy(gameObject);
        }
        
    }
}
