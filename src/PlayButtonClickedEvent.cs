/*
 * Event with no payload, declaring just an empty public constructor.
 */
using UnityEngine;
using BRIREVAN.Events;

public class PlayButtonClickedEvent : BRIREVAN.Events.Event
{
    public PlayButtonClickedEvent() { }
}
