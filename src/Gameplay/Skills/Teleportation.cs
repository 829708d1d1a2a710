/*
 * Moves the caster to the ground point under the cursor, set to height 0, when that point lies
 * within range. Otherwise it returns false and Skill.Use charges nothing.
 */
using DefaultNamespace;
using UnityEngine;

namespace Gameplay.Skills
{
    public class Teleportation : Skill
    {

        protected override bool Launch(Entity source)
        {
            if(Helper.Instance.RaycastGround(out RaycastHit hit))
            {
                // It is discussable if we should check that or not.
                Vector3 position = hit.point;
                position.y = 0f;
                if (Vector3.Distance(position, source.transform.position) > range)
                {
                    return false;
                }

                SfxManager.Instance.Play3DFromSFXList(5, source.transform);
                source.SetPosition(position);
                return true;
            }

            return false;
        }
    }
}
