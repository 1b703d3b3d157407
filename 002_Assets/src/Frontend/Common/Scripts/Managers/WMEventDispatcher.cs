using System.Collections.Generic;

/// <summary>
/// Calls the listeners of an event id when such an event is dispatched. Listeners may add and
/// remove listeners while an event is dispatched; a removed listener is not called after.
/// </summary>
public class WMEventDispatcher
{
	public delegate void EventDelegate(WMEvent e);

	private Dictionary<EVENT, List<EventDelegate>> _listeners;

	public WMEventDispatcher()
	{
		_listeners = new Dictionary<EVENT, List<EventDelegate>>();
	}

	public void addEventListener(EVENT pId, EventDelegate pListener)
	{
		if (!_listeners.ContainsKey(pId))
			_listeners[pId] = new List<EventDelegate>();
		if (!_listeners[pId].Contains(pListener))
			_listeners[pId].Add(pListener);
	}

	public void removeEventListener(EVENT pId, EventDelegate pListener)
	{
		if (_listeners != null && _listeners.ContainsKey(pId))
			_listeners[pId].Remove(pListener);
	}

	public void dispatchEvent(WMEvent pEvent)
	{
		List<EventDelegate> listeners;
		if (_listeners == null || !_listeners.TryGetValue(pEvent.id, out listeners))
			return;
		foreach (EventDelegate listener in listeners.ToArray())
		{
			if (listeners.Contains(listener))
				listener(pEvent);
		}
	}

	public void dispose()
	{
		_listeners = null;
	}
}
