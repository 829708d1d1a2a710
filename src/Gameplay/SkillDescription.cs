/*
 * Tooltip panel for a skill. Mount fills the name, instant tag, description, cost and cooldown
 * texts and shows the container. Update then keeps the container at the mouse position.
 */
using Gameplay.Skills;
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
	public class SkillDescription : MonoBehaviour
	{
		[HideInInspector]
		public Skill skill;
	
		public int headerOffset;
		public RectTransform container;
		public Text skillName;
		public Text instantaneous;
		public Text description;
		public Text cost;
		public Text cooldown;

		public void Mount(Skill skill)
		{
			this.skill = skill;
			
			container.gameObject.SetActive(true);

			skillName.text = skill.displayName;
			instantaneous.text = skill.isInstantaneous ? "[Instantané]" : "";
			description.text = skill.description;
			// A cost of zero or less shows "Pas de coût" instead of a number.
			cost.text = skill.cost > 0 ? skill.cost + "" : "Pas de coût";
			cooldown.text = skill.cooldown + "s";
			
			// The container is sized to the text plus the header. Example: a preferred description
			// height of 120 and a headerOffset of 40 give 160.
			container.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, description.preferredHeight + headerOffset);
			description.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, description.preferredHeight);
		}

		void Update()
		{
			// Dismount does not clear skill, so Update keeps moving the hidden container after a
			// first Mount.
			if (skill == null)
			{
				return;
			}
			
			container.position = Input.mousePosition;
		}

		public void Dismount()
		{
			container.gameObject.SetActive(false);
		}
	}
}
