/*
 * Static registry that maps event names to multicast OnGameEvent delegates; the event's eventName
 * picks which chain dispatcherEvent invokes.
 */
using System.Collections.Generic;

public class GameEventDispatcher
{
	static Dictionary<string, OnGameEvent> listeners = new Dictionary<string, OnGameEvent>();

	public static void addListener(string eventName, OnGameEvent listener)
	{
		OnGameEvent current;
		listeners.TryGetValue(eventName, out current);
		// For a new name TryGetValue leaves current null, and null plus listener is just the
		// listener.
		listeners[eventName] = current + listener;
	}

	public static void removeListener(string eventName, OnGameEvent listener)
	{
		OnGameEvent current;
		if (listeners.TryGetValue(eventName, out current))
		{
			// Removing the last listener leaves a null entry, which dispatcherEvent skips.
			listeners[eventName] = current - listener;
		}
	}

	public static void dispatcherEvent(object sender, GameEvent evt)
	{
		OnGameEvent current;
		if (evt != null && listeners.TryGetValue(evt.eventName, out current) && current != null)
		{
			current(sender, evt);
		}
	}
}

