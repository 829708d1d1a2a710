/*
 * Fan-shaped range indicator. Init sizes the center line and adds count pairs of copies turned to
 * either side. While mounted, the whole fan turns on the vertical axis to face the cursor.
 */
using DefaultNamespace;
using Gameplay.Skills.Ranges;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.Skills
{
    public class SpreadLinearSpellRange : SpellRange
    {
        public RangeLineDefault rangeDefault;
        private RangeLineDefault[] lefts;
        private RangeLineDefault[] rights;

        public void Init(float range, float width, float angle, int count)
        {
            lefts = new RangeLineDefault[count];
            rights = new RangeLineDefault[count];
            // The center line and every copy use the scale (width, 1, range).
            Vector3 scale = new Vector3(width, 1, range);
            rangeDefault.transform.localScale = scale;
            rangeDefault.meshRenderer.material.color = RangeManager.Instance.goodColor;

            for (int i = 0; i < count; i++)
            {
                // Copy i is turned by angle times (i + 1). For example, angle 15 with count 2
                // gives lines at -30, -15, 0, 15 and 30 degrees.
                Quaternion rotLeft = Quaternion.Euler(0, angle * (i + 1), 0);
                Quaternion rotRight = Quaternion.Euler(0, -angle * (i + 1), 0);
                RangeLineDefault left = Instantiate(rangeDefault, Vector3.zero, rotLeft, transform);
                RangeLineDefault right = Instantiate(rangeDefault, Vector3.zero, rotRight, transform);

                left.transform.localScale = scale;
                right.transform.localScale = scale;
                // The position given to Instantiate is in world space, so the local position is
                // reset to put each copy on the parent's origin.
                left.transform.localPosition = Vector3.zero;
                right.transform.localPosition = Vector3.zero;

                left.meshRenderer.material.color = RangeManager.Instance.goodColor;
                right.meshRenderer.material.color = RangeManager.Instance.goodColor;
                lefts[i] = left;
                rights[i] = right;
            }
        }

        protected override void MountUpdate()
        {
            if (Helper.Instance.RaycastPlane(out Vector3 vector))
            {
                vector.y = transform.position.y;
                transform.LookAt(vector);
            }
        }
    }
}
