/*
 * Provides scene-wide cursor and line-of-sight queries through a static Instance set in Awake. One
 * query casts a physics ray from the mouse onto ground colliders. Another intersects the cursor
 * ray with the plane y = 0. A third checks for walls between two points. Each cursor query returns
 * false with a default output when no main camera exists.
 */
using Gameplay;
using UnityEngine;

namespace DefaultNamespace
{
    public class Helper : MonoBehaviour
    {
        public static Helper Instance;
        public LayerMask groundLayerMask;
        public LayerMask wallsLayerMask;
        
        private Plane groundPlane;

        void Awake()
        {
            Instance = this;
            // Normal up with distance 0 is the plane y = 0, which does not depend on any collider.
            groundPlane = new Plane(Vector3.up, 0);
        }

        public bool RaycastGround(out RaycastHit hit)
        {
            if (Camera.main == null)
            {
                hit = new RaycastHit();
                return false;
            }

            return Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, float.MaxValue,
                groundLayerMask);
        }

        public bool RaycastPlane(out Vector3 hit)
        {
            if (Camera.main == null)
            {
                hit = Vector3.zero;
                return false;
            }

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            float distance;
            if (groundPlane.Raycast(ray, out distance))
            {
                // Example: a ray from (0,10,0) pointing straight down meets the plane at distance
                // 10, giving (0,0,0).
                hit = ray.origin + ray.direction * distance;
                return true;
            }

            hit = Vector3.zero;
            return false;
        }

        public bool IsWayFree(Vector3 start, Vector3 end)
        {
            // Both ends are moved to height 0.2 so the line runs just above the floor, whatever
            // their original heights.
            start.y = .2f;
            end.y = .2f;
            
            return !Physics.Linecast(start, end, wallsLayerMask);
        }
    }
}
