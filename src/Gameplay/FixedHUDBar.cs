/*
 * Pins a HUD bar above a world object. Each LateUpdate converts the anchor's world position to
 * screen pixels and adds yOffset pixels upward.
 */
using UnityEngine;

namespace Gameplay
{
    public class FixedHUDBar : HUDBar
    {
        public Transform anchor;
        public Transform bar;
        public float yOffset;

        private void LateUpdate()
        {
            if (Camera.main == null)
            {
                return;
            }

            bar.position = Camera.main.WorldToScreenPoint(anchor.position) + Vector3.up * yOffset;
        }
    }
}
