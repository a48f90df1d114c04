/*
 * Disposable contract for scheduling notifications by id, with register, unregister and clear-all.
 */
using System;

public interface INotification : IDisposable
{
    void ClearAll();
    void Register(int id, string name, string title, string content, DateTime triggerTime, bool repeat);
    void Unregister(int id);
}
