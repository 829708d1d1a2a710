/*
 * Event with no data, declaring only an empty public constructor.
 */
using UnityEngine;
using BRIREVAN.Events;

public class QuitButtonClickedEvent : BRIREVAN.Events.Event
{
    public QuitButtonClickedEvent() { }
}
