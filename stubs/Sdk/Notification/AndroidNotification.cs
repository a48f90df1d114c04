// Stand-in for the Android local-notification plug-in: keeps the scheduled notifications in memory, shows nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The local pushes NotificationManager schedules, kept by id: a new registration under an id
/// replaces the old one, Unregister and ClearAll drop them. Nothing is ever shown.
/// </summary>
public class AndroidNotification : INotification
{
    /// <summary>
    /// One scheduled notification, as Register received it.
    /// </summary>
    class Scheduled
    {
        public int id;
        public string name;
        public string title;
        public string content;
        public DateTime triggerTime;
        public bool repeat;
    }

    readonly List<Scheduled> scheduled = new List<Scheduled>();

    public void Register(int id, string name, string title, string content, DateTime triggerTime, bool repeat)
    {
        Unregister(id);
        scheduled.Add(new Scheduled { id = id, name = name, title = title, content = content, triggerTime = triggerTime, repeat = repeat });
        Debug.Log("[AndroidNotification] scheduled " + id + " at " + triggerTime.ToString("yyyy-MM-dd HH:mm") + (repeat ? " (daily)" : string.Empty) + ": " + title + " - " + content);
    }

    public void Unregister(int id)
    {
        scheduled.RemoveAll(s => s.id == id);
    }

    public void ClearAll()
    {
        scheduled.Clear();
    }

    public void Dispose()
    {
        scheduled.Clear();
    }
}
