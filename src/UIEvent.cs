/*
 * Queues UI events per window and runs them in order. InitEvent registers a handler under a key
 * built from UI ID and event value; UpdateEvent queues that key for its UI at most once until it
 * runs; DoEvent sorts and runs one UI's queue, then empties it. All tables are static and shared
 * program-wide.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIEvent
{
    private static Dictionary<int, OnUIEventHander> all_events = new Dictionary<int, OnUIEventHander>();
    private static Dictionary<UI_ID_NAME, List<int>> ui_events = new Dictionary<UI_ID_NAME, List<int>>();
    private static Dictionary<int, bool> hasAdd = new Dictionary<int, bool>();

    public static void DoEvent(UI_ID_NAME ID)
    {
        if (ui_events.ContainsKey(ID) && (ui_events[ID] != null))
        {
            try
            {
                if (ui_events[ID].Count > 0)
                {
                    // Keys in one list share the same ID bits, so sorting orders them by event
                    // value, lowest first.
                    ui_events[ID].Sort();
                    int key = 0;
                    for (int i = 0; i < ui_events[ID].Count; i++)
                    {
                        key = ui_events[ID][i];
                        if (all_events.ContainsKey(key))
                        {
                            // Keys queued without a registered handler are skipped without any
                            // message.
                            all_events[key]();
                        }
                        if (hasAdd.ContainsKey(key))
                        {
                            hasAdd.Remove(key);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.LogError(exception);
            }
            finally
            {
                // The queue is emptied even after an exception, and flags for events that did not
                // run are cleared too, so those events can be queued again.
                ClearEvent(ID);
            }
        }
    }

    public static void InitEvent(UI_ID_NAME ID, MyUIEvent e, OnUIEventHander hander)
    {
        // Example: ID 3 and event 5 give (3 << 8) | 5 = 773; event values must stay below 256 or
        // they overlap the ID bits.
        int key = (((int) ID) << 8) | ((int) e);
        // A later call for the same pair replaces the earlier handler.
        all_events[key] = hander;
    }

    public static void UpdateEvent(UI_ID_NAME ID, MyUIEvent e)
    {
        int key = (((int) ID) << 8) | ((int) e);
        // Already queued and not yet run: the call does nothing, so one event is never queued
        // twice.
        if (hasAdd.ContainsKey(key))
        {
            return;
        }
        if (!ui_events.ContainsKey(ID))
        {
            ui_events[ID] = new List<int>();
        }
        ui_events[ID].Add(key);
        hasAdd.Add(key, true);
    }

    public static void ClearEvent(UI_ID_NAME ID)
    {
        // Drops the queue and the hasAdd flags of the dropped events.
        if (ui_events.ContainsKey(ID) && (ui_events[ID] != null))
        {
            foreach (int pending in ui_events[ID])
            {
                hasAdd.Remove(pending);
            }
            ui_events[ID].Clear();
        }
    }
}
