/*
 * Implements a publish/subscribe bus keyed by event type. Listeners register a callback for one
 * Event subclass. Raise calls every callback registered for the exact runtime type of the event it
 * is given. Each typed callback is wrapped in an untyped delegate that casts back to its type, and
 * the wrapper is remembered so the same callback can be removed later. One lazily created instance
 * is shared through Instance.
 */
using System;
using System.Collections.Generic;

namespace BRIREVAN.Events
{
	#region Event
	public class Event
	{
	}
	#endregion

	#region EventManager
	public class EventManager
	{
		#region Singleton
		static EventManager instance;
	    public static EventManager Instance
	    {
			get
			{
				if (instance == null) instance = new EventManager();
				return instance;
			}
		}
		#endregion

		/// <summary>
		/// Combined multicast wrapper per event type; an entry exists only while at least one
		/// listener is registered for that type.
		/// </summary>
		Dictionary<Type, EventDelegate> delegates = new Dictionary<Type, EventDelegate>();
		/// <summary>
		/// Maps each caller's delegate to its wrapper so RemoveListener can subtract the same
		/// wrapper it added.
		/// </summary>
		Dictionary<Delegate, EventDelegate> delegateLookup = new Dictionary<Delegate, EventDelegate>();
		

		private delegate void EventDelegate(Event e);

		public delegate void EventDelegate<in T>(T e) where T : Event;
		
		public void AddListener<T>(EventDelegate<T> del) where T : Event
		{
			// A callback that is already registered is ignored, so it is never invoked twice for
			// one event.
			if (delegateLookup.ContainsKey(del))
				return;

			// The cast back to T holds because this wrapper is only stored under typeof(T).
			EventDelegate internalDelegate = (e) => del((T)e);
			delegateLookup[del] = internalDelegate;

			if (delegates.TryGetValue(typeof(T), out EventDelegate tempDel))
			{
				delegates[typeof(T)] = tempDel += internalDelegate;
			}
			else
			{
				delegates[typeof(T)] = internalDelegate;
			}
		}

		public void RemoveListener<T>(EventDelegate<T> del) where T : Event
		{
			if (delegateLookup.TryGetValue(del, out var internalDelegate))
			{
				if (delegates.TryGetValue(typeof(T), out var tempDel))
				{
					tempDel -= internalDelegate;
					// Removing the last wrapper leaves null, so the type entry is dropped instead
					// of holding a null delegate.
					if (tempDel == null)
					{
						delegates.Remove(typeof(T));
					}
					else
					{
						delegates[typeof(T)] = tempDel;
					}
				}

				delegateLookup.Remove(del);
			}
		}

		public int DelegateLookupCount => delegateLookup.Count;

		public void Raise(Event e)
		{
			// Lookup is by exact runtime type, so a listener for a base class is not called for a
			// subclass event.
			if (delegates.TryGetValue(e.GetType(), out var del))
			{
				del.Invoke(e);
			}
		}
	}
	#endregion
}
