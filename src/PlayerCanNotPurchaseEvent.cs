/*
 * Event subclass declaring no members, so only its type carries meaning.
 */
using UnityEngine;
using BRIREVAN.Events;

public class PlayerCanNotPurchaseEvent : BRIREVAN.Events.Event
{
}
