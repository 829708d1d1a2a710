/*
 * Event carrying one integer health value as a public field.
 */
using UnityEngine;
using BRIREVAN.Events;

public class PlayerHealthChangedEvent : BRIREVAN.Events.Event
{
    public int health;
}
