/*
 * Defers named callbacks to Update: SetEvent flags an EventID, and the next Update invokes the
 * delegate stored for each flagged ID, logs an error for any flagged ID with no entry, and then
 * clears every flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyEvent
{
    public _Event _event;
    public string _event_name;

    public MyEvent(string name, _Event eve)
    {
        _event = eve;
        _event_name = name;
    }
}

public class EventManager
{
    private Dictionary<EventID, MyEvent> events = new Dictionary<EventID, MyEvent>();
    private Dictionary<EventID, bool> needs = new Dictionary<EventID, bool>();

    public void InitEvent(MyEvent[] events)
    {
    }

    public void SetEvent(EventID eventID)
    {
        // Setting the same ID twice before Update still runs its event once, since the key is only
        // overwritten.
        needs[eventID] = true;
    }

    public void Update()
    {
        if (needs.Count > 0)
        {
            foreach (EventID id in needs.Keys)
            {
                if (this.events.ContainsKey(id))
                {
                    this.events[id]._event();
                }
                else
                {
                    Debug.LogError("event id is null: " + id);
                }
            }
            needs.Clear();
        }
    }
}
