/*
 * Straight-line range indicator whose length is the range. While mounted it turns on the vertical
 * axis to face the cursor.
 */
using DefaultNamespace;
using UnityEngine;

namespace Gameplay.Skills.Ranges
{
    public class LinearSpellRange : SpellRange
    {
        public MeshRenderer renderer;

        private void Start()
        {
            renderer.material.color = RangeManager.Instance.goodColor;
        }

        public void SetWidth(float width)
        {
            Transform linRangeTransform = transform;
            Vector3 scale = linRangeTransform.localScale;
            // Only the x scale changes, so the length set by Mount stays.
            scale.x = width;
            linRangeTransform.localScale = scale;
        }

        public override void Mount(Entity source, float range)
        {
            base.Mount(source, range);
            // The scale becomes (1, 1, range), so range 6 gives (1, 1, 6). The width is then reset
            // to 1, so a different width has to be set after Mount.
            transform.localScale = Vector3.one + Vector3.forward * (range - 1);
            SetWidth(1);
        }

        protected override void MountUpdate()
        {
            if (Helper.Instance.RaycastPlane(out Vector3 vector))
            {
                // Using its own height keeps LookAt from tilting the line.
                vector.y = transform.position.y;
                transform.LookAt(vector);
            }
        }
    }
}
