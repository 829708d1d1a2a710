/*
 * Groups the player's health and mana bars, four skill displays, minimap and stats panel, with no
 * logic.
 */
using UnityEngine;
using UnityEngine.UI;
using Gameplay;

public class PlayerHUD : MonoBehaviour
{
    public PlayerHUDBar healthBar;
    public PlayerHUDBar manaBar;
    public SkillHUD AAHud;
    public SkillHUD AHud;
    public SkillHUD EHud;
    public SkillHUD SpaceHud;
    public Minimap minimap;
    public StatsHUD stats;
}
