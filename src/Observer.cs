/*
 * Keeps one static list of (event, listener, callback) entries. Posting first drops entries whose
 * listener compares equal to null, then calls each callback for that event with the parameter,
 * twice for a listener registered twice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Observer
{
    public enum EventID
    {
        OnBreak
    }

    /// <summary>
    /// Hands each posted event to its listeners. A listener whose object was destroyed is dropped.
    /// </summary>
    public static class EventDispatcher
    {
        static List<(EventID eventID, MonoBehaviour listener, Action<object> callback)> listeners = new List<(EventID, MonoBehaviour, Action<object>)>();

        public static void RegisterListener(this MonoBehaviour listener, EventID eventID, Action<object> callback)
        {
            listeners.Add((eventID, listener, callback));
        }

        public static void PostEvent(this MonoBehaviour sender, EventID eventID, object param = null)
        {
            listeners.RemoveAll(entry => entry.listener == null);
            // The copy lets a callback register listeners mid-loop; those only hear later posts.
            foreach (var entry in listeners.ToArray())
            {
                if (entry.eventID == eventID)
                    entry.callback(param);
            }
        }
    }
}
