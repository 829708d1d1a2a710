/*
 * Event carrying a reference to an Entity in its entity field.
 */
using UnityEngine;
using BRIREVAN.Events;

public class EntityDieEvent : BRIREVAN.Events.Event
{
    public Entity entity;
}
