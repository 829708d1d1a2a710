/*
 * Event carrying a Skill reference from the Gameplay.Skills namespace.
 */
using UnityEngine;
using BRIREVAN.Events;
using Gameplay.Skills;

public class PlayerSelectedSkillEvent : BRIREVAN.Events.Event
{
    public Skill skill;
}
