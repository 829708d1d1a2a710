/*
 * Lets the player pick one spell icon and bind its skill to the A, E or Space slot. Start points
 * every icon's click callback at OnIconClick, which keeps one icon selected and shows the slot
 * container. Mount shows the canvas with nothing selected. A Bind method then hands the skill to
 * the player, raises a selection event and hides the menu.
 */
namespace Menu.SpellSelection
{
    using System.Collections.Generic;
    using BRIREVAN.Events;
    using Gameplay.Skills;
    using UnityEngine;

    public class SpellSelectionMenu : MonoBehaviour
    {
        public Canvas canvas;
        public GameObject positionContainer;
        public List<SpellIcon> icons;

        private SpellIcon selected;

        private void Start()
        {
            foreach (SpellIcon icon in icons)
                icon.OnClick = OnIconClick;
        }

        private void OnIconClick(SpellIcon icon)
        {
            Debug.Log("Selected Skill");
            if (selected)
                selected.selected = false;

            selected = icon;
            selected.selected = true;

            positionContainer.SetActive(true);
        }

        public void SetSkills(List<Skill> skills)
        {
            // Binds by position, so the icon list must be at least as long as the skill list.
            for (int i = 0; i < skills.Count; i++)
            {
                icons[i].BindSkill(skills[i]);
            }
        }

        public void Mount()
        {
            canvas.gameObject.SetActive(true);

            if (selected)
                selected.selected = false;
            selected = null;
            positionContainer.SetActive(false);
        }
        
        public void Dismount()
        {
            canvas.gameObject.SetActive(false);
        }

        public void BindOnASkill()
        {
            // Does nothing until an icon has been clicked since the last Mount or binding.
            if (!selected)
                return;

            Player.Instance.SetASkill(selected.Skill);
            SelectedSkill();
        }

        public void BindOnESkill()
        {
            if (!selected)
                return;

            Player.Instance.SetESkill(selected.Skill);
            SelectedSkill();
        }

        public void BindOnSpaceSkill()
        {
            if (!selected)
                return;

            Player.Instance.SetSpaceSkill(selected.Skill);
            SelectedSkill();
        }

        private void SelectedSkill()
        {
            // The event is raised before selected is cleared, because it reads the selected skill.
            EventManager.Instance.Raise(new PlayerSelectedSkillEvent() {skill = selected.Skill});
            selected.selected = false;
            selected = null;
            Dismount();
        }
    }
}
