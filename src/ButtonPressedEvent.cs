/*
 * Event carrying a single KeyCode value in its key field.
 */
using UnityEngine;
using BRIREVAN.Events;

public class ButtonPressedEvent : BRIREVAN.Events.Event
{
    public KeyCode key;
}
