using System;
using System.Collections.Generic;

/**
 * A manager for sending notifications between objects that would otherwise have to maintain references to each other.
 */
public static class Messenger 
{
	// notifier handles
	private static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;
	
	/// <summary>
	/// OnListenerAdding runs first so the table holds an entry before the indexer read. A missing
	/// key would throw.
	/// </summary>
	public static void AddListener(string eventType, Callback handler)
	{
		MessengerInternal.OnListenerAdding(eventType, handler);
		// always take advantage of the delegate combine/invoke so all subscribers will receive broadcast
		eventTable[eventType] = (Callback)Delegate.Combine((Callback)eventTable[eventType], handler);
	}
	
	public static void RemoveListener(string eventType, Callback handler)
	{
		MessengerInternal.OnListenerRemoving(eventType, handler);
		
		// Remove drops only the last matching copy. OnListenerRemoved then gets a chance to clean
		// up an emptied entry.
		eventTable[eventType] = (Callback)Delegate.Remove((Callback)eventTable[eventType], handler);
		MessengerInternal.OnListenerRemoved(eventType);
	}
	
	public static void Broadcast(string eventType)
	{
		Broadcast(eventType, MessengerInternal.DEFAULT_MODE);
	}
	
	
	/// <summary>
	/// An event with no entry is skipped silently, unless OnBroadcasting enforces the mode.
	/// </summary>
	public static void Broadcast(string eventType, MessengerMode mode)
	{
		MessengerInternal.OnBroadcasting(eventType, mode);
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d))
		{
			Callback callback = d as Callback;
			if (callback != null)
			{
				callback();
			}
			else
			{
				// The entry exists but has a different signature, which is reported rather than
				// ignored.
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}	
	
}

/**
 * A manager for sending notifications between objects that would otherwise have to maintain references to each other.
 */
public static class Messenger<T> 
{
	// notifier handles
	private static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;
	
	public static void AddListener(string eventType, Callback<T> handler)
	{
		MessengerInternal.OnListenerAdding(eventType, handler);
		// always take advantage of the delegate combine/invoke so all subscribers will receive broadcast
		eventTable[eventType] = (Callback<T>)Delegate.Combine((Callback<T>)eventTable[eventType], handler);
	}
	
	public static void RemoveListener(string eventType, Callback<T> handler)
	{
		MessengerInternal.OnListenerRemoving(eventType, handler);
		
		eventTable[eventType] = (Callback<T>)Delegate.Remove((Callback<T>)eventTable[eventType], handler);
		MessengerInternal.OnListenerRemoved(eventType);
	}
	
	public static void Broadcast(string eventType, T arg1)
	{
		Broadcast(eventType, arg1, MessengerInternal.DEFAULT_MODE);
	}
	
	
	public static void Broadcast(string eventType, T arg1, MessengerMode mode)
	{
		MessengerInternal.OnBroadcasting(eventType, mode); 
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d)) 
		{
			Callback<T> callback = d as Callback<T>;
			if (callback != null) 
			{
				callback(arg1);
			} 
			else 
			{
				// This is raised, for example, when a listener registered as Callback<int> is
				// broadcast as Callback<string>.
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}  
	
}
