/*
 * Payload-free event; its class declares an empty public constructor only.
 */
using UnityEngine;
using BRIREVAN.Events;

public class ResumeButtonClickedEvent : BRIREVAN.Events.Event
{
    public ResumeButtonClickedEvent() { }
}
