/*
 * Shows one bound skill's icon, cooldown overlay, countdown, cost and requested marker. BindSkill
 * sets the skill and its initial visibility. Update then polls the skill each frame and refreshes
 * the display. The pointer handlers show or hide that skill's description.
 */
using UnityEngine;
using UnityEngine.UI;
using Gameplay.Skills;
using Gameplay;
using BRIREVAN.Events;

public class SkillHUD : MonoBehaviour
{
    public Image image;
    public Image hider;
    public Text cooldown;
    public Text cost;
    public Image requested;

    protected Skill skill;
    protected bool ready;
    protected bool hovered;

    protected virtual void Update()
    {
        if (skill == null)
        {
            return;
        }

        bool isReady = skill.IsReady;
        // Overlay and countdown visibility change only when readiness flips, not on every frame.
        if (isReady != ready)
        {
            hider.enabled = !isReady;
            cooldown.enabled = !isReady;
            ready = isReady;
        }

        if (!ready)
        {
            // A remaining time of 2.31 displays as "2.3s".
            cooldown.text = skill.Remaining.ToString("0.0") + "s";
        }

        // A zero cost shows as empty text.
        cost.text = skill.cost == 0 ? "" : skill.cost.ToString();
        requested.enabled = skill.Requested;
    }

    public void BindSkill(Skill skill)
    {
        this.skill = skill;
        // An empty slot hides the icon, cost, countdown and marker but shows the overlay.
        if (skill == null)
        {
            ready = false;
            cooldown.enabled = false;
            hider.enabled = true;
            image.enabled = false;
            cost.enabled = false;
            requested.enabled = false;
            return;
        }

        ready = skill.IsReady;
        hider.enabled = !ready;
        cooldown.enabled = !ready;
        image.enabled = true;
        cost.enabled = true;
        requested.enabled = false;

        image.sprite = skill.sprite;
    }

    public void OnPointerEnter()
    {
        Debug.Log("Pointer entered");
        if (skill != null)
        {
            SkillDescriptionManager.Instance.ShowDescription(skill);
        }
    }

    public void OnPointerExit()
    {
        Debug.Log("Pointer left");

        if (skill != null)
        {
            SkillDescriptionManager.Instance.HideDescription(skill);
        }
    }
}
