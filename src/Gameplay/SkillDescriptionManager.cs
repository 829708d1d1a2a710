/*
 * Single access point for the skill tooltip, reached through a static Instance set in Awake.
 */
using Gameplay.Skills;
using JetBrains.Annotations;
using UnityEngine;

namespace Gameplay
{
    public class SkillDescriptionManager : MonoBehaviour
    {
        public static SkillDescriptionManager Instance;
        public SkillDescription skillDescription;

        [CanBeNull]
        private Skill skill;
        
        private void Awake()
        {
            Instance = this;
        }

        public void ShowDescription(Skill skill)
        {
            skillDescription.Mount(skill);
        }

        public void HideDescription(Skill skill)
        {
            // Only the skill currently mounted can hide the tooltip, so a late hide from an
            // earlier skill does not close a newer skill's tooltip.
            if (skill != skillDescription.skill)
            {
                return;
            }

            skillDescription.Dismount();
        }
    }
}
