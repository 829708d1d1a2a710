/*
 * A skill HUD icon that passes itself to OnClick when clicked and shows its requested marker only
 * while selected.
 */
namespace Menu.SpellSelection
{
    using System;
    using Gameplay.Skills;
    using UnityEngine;

    public class SpellIcon : SkillHUD
    {
        public Action<SpellIcon> OnClick;

        public bool selected;

        public Skill Skill => skill;

        public void OnButtonClicked()
        {
            Debug.Log("POINTER CLICKED");
            if (OnClick != null)
                OnClick.Invoke(this);
        }

        protected override void Update()
        {
            base.Update();
            // Set after base.Update each frame, so this flag is the value left in place.
            requested.enabled = selected;
        }
    }
}
