/*
 * Event subclass without fields; receivers can tell it apart only by its type.
 */
using UnityEngine;
using BRIREVAN.Events;

public class PlayerDeathEvent : BRIREVAN.Events.Event
{
}
