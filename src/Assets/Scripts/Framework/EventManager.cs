using System;
using System.Collections.Generic;

// Sends game events (classes nested in GameEventType) to the handlers added for their type.
public class EventManager
{
	static EventManager instance;
	public static EventManager Instance
	{
		get
		{
			if (instance == null)
				instance = new EventManager();
			return instance;
		}
	}

	readonly Dictionary<Type, List<Delegate>> listeners = new Dictionary<Type, List<Delegate>>();

	// A handler already added (same object and method) is not added twice.
	public void AddListener<T>(Action<T> handler) where T : GameEventType.GameEvent
	{
		List<Delegate> list;
		if (!listeners.TryGetValue(typeof(T), out list))
			listeners[typeof(T)] = list = new List<Delegate>();
		if (!list.Contains(handler))
			list.Add(handler);
	}

	public void TriggerEvent<T>(T e) where T : GameEventType.GameEvent
	{
		List<Delegate> list;
		if (!listeners.TryGetValue(typeof(T), out list))
			return;
		foreach (Delegate handler in list.ToArray())
		{
			if (isDestroyed(handler))
				list.Remove(handler);
			else
				((Action<T>)handler)(e);
		}
	}

	// The handler belongs to a destroyed object (e.g. of a scene that was unloaded).
	static bool isDestroyed(Delegate handler)
	{
		UnityEngine.Object target = handler.Target as UnityEngine.Object;
		return !ReferenceEquals(target, null) && target == null;
	}
}
