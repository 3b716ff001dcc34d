/*
 * The project's event hub: listeners are kept per event type and called in the order they were
 * added when an event of that type is dispatched.
 */
using System;
using System.Collections.Generic;

public class EventDispatcher : IEventDispatcher
{
    private static EventDispatcher _instance;

    public static EventDispatcher Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new EventDispatcher();
            }
            return _instance;
        }
    }

    private readonly Dictionary<string, List<Action<BaseEvent>>> _listeners = new Dictionary<string, List<Action<BaseEvent>>>();

    public bool HasEventListener(string type)
    {
        List<Action<BaseEvent>> list;
        return _listeners.TryGetValue(type, out list) && list.Count > 0;
    }

    public void AddEventListener(string type, Action<BaseEvent> listener)
    {
        List<Action<BaseEvent>> list;
        if (!_listeners.TryGetValue(type, out list))
        {
            list = new List<Action<BaseEvent>>();
            _listeners.Add(type, list);
        }
        list.Add(listener);
    }

    public void RemoveEventListener(string type, Action<BaseEvent> listener)
    {
        List<Action<BaseEvent>> list;
        if (_listeners.TryGetValue(type, out list))
        {
            list.Remove(listener);
        }
    }

    public void DispatchEvent(BaseEvent evt)
    {
        List<Action<BaseEvent>> list;
        if (_listeners.TryGetValue(evt.Type, out list))
        {
            // A listener may add or remove listeners while the event goes out.
            foreach (Action<BaseEvent> listener in list.ToArray())
            {
                listener(evt);
            }
        }
    }
}
