/*
 * Circular range indicator scaled evenly by the skill's range. While mounted it shows goodColor
 * when the ground point under the cursor is within range and badColor otherwise.
 */
using DefaultNamespace;
using UnityEngine;

namespace Gameplay.Skills.Ranges
{
    public class CircularSpellRange : SpellRange
    {
        public MeshRenderer renderer;

        public override void Mount(Entity source, float range)
        {
            base.Mount(source, range);
            Debug.Log("Mount " + range + " " + this.range);
            transform.localScale = Vector3.one * range;
        }

        protected override void MountUpdate()
        {
            if (Helper.Instance.RaycastGround(out RaycastHit hit))
            {
                float distance = Vector3.Distance(hit.point, source.transform.position);
                Debug.Log("Distance " + distance + " " + hit.point + " " + range);
                
                // Example: range 5 with the hit 6 units from the caster gives badColor, while
                // exactly 5 still counts as good.
                bool isBad = distance > range;
                renderer.material.color = isBad ? RangeManager.Instance.badColor : RangeManager.Instance.goodColor;
            }
            else
            {
                // No ground under the cursor is shown as out of range.
                renderer.material.color = RangeManager.Instance.badColor;
            }
        }
    }
}
