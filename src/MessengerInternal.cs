/*
 * Keeps one delegate type per event name across adds and removals. An event name gets a null entry
 * when a listener is first added, the add and remove checks throw ListenerException on a type
 * mismatch, and an entry whose delegate has become null is dropped after removal.
 * OnListenerRemoved indexes the table directly, so it needs the entry that OnListenerRemoving has
 * already checked.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The table and checks shared by Messenger and Messenger&lt;T&gt;. An entry's delegate type is
/// the event's signature.
/// </summary>
public static class MessengerInternal {

	// Messenger copies this reference once, so it is never replaced.
	public static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
	/// <summary>
	/// By default, broadcasting an event that nobody listens to is allowed.
	/// </summary>
	public static readonly MessengerMode DEFAULT_MODE = MessengerMode.DONT_REQUIRE_LISTENER;

	public static void OnListenerAdding (string eventType, Delegate listenerBeingAdded) {
		// A null value marks a known event with no listener, so the first add for a name passes
		// the type check.
		if (!eventTable.ContainsKey(eventType))
			eventTable.Add(eventType, null);
		Delegate d = eventTable[eventType];
		// Null on either side skips the comparison, while adding an Action listener to an
		// Action<int> event throws.
		if (d != null && listenerBeingAdded != null && d.GetType() != listenerBeingAdded.GetType())
			throw new ListenerException(string.Format("Attempting to add a listener of type {0} for event {1}, whose listeners have type {2}.",
				listenerBeingAdded.GetType().Name, eventType, d.GetType().Name));
	}

	public static void OnListenerRemoving (string eventType, Delegate listenerBeingRemoved) {
		Delegate d;
		if (!eventTable.TryGetValue(eventType, out d))
			throw new ListenerException(string.Format("Attempting to remove a listener for event {0}, which Messenger doesn't know.", eventType));
		if (d == null)
			throw new ListenerException(string.Format("Attempting to remove a listener for event {0}, which has no listeners.", eventType));
		if (listenerBeingRemoved != null && d.GetType() != listenerBeingRemoved.GetType())
			throw new ListenerException(string.Format("Attempting to remove a listener of type {0} for event {1}, whose listeners have type {2}.",
				listenerBeingRemoved.GetType().Name, eventType, d.GetType().Name));
	}

	public static void OnListenerRemoved (string eventType) {
		if (eventTable[eventType] == null)
			eventTable.Remove(eventType);
	}

	public static void OnBroadcasting (string eventType, MessengerMode mode) {
		// Only the key is checked, so an entry is enough even when its delegate is null.
		if (mode == MessengerMode.REQUIRE_LISTENER && !eventTable.ContainsKey(eventType))
			throw new BroadcastException(string.Format("Broadcasting event {0}, which has no listener.", eventType));
	}

	public static BroadcastException CreateBroadcastSignatureException (string eventType) {
		return new BroadcastException(string.Format("Broadcasting event {0}, whose listeners have a different signature than the broadcaster.", eventType));
	}

	public class BroadcastException : Exception {
		public BroadcastException (string msg) : base(msg) {
		}
	}

	public class ListenerException : Exception {
		public ListenerException (string msg) : base(msg) {
		}
	}
}
