/*
 * Event subclass with no fields; its type alone is the message.
 */
using UnityEngine;
using BRIREVAN.Events;

public class EntityDestroyEvent : BRIREVAN.Events.Event
{
}
