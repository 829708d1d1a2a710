/*
 * Payload-free event type derived from the BRIREVAN.Events base Event class.
 */
using UnityEngine;
using BRIREVAN.Events;

public class BossIncomingEvent : BRIREVAN.Events.Event
{
    public BossIncomingEvent() {}
}
