/*
 * Event type with no data and only an empty public constructor.
 */
using UnityEngine;
using BRIREVAN.Events;

public class EscapeButtonClickedEvent : BRIREVAN.Events.Event
{
    public EscapeButtonClickedEvent() { }
}
