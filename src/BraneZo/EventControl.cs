/*
 * Routes named events through one static list that every caller shares. AddListener appends an
 * (owner, name, handler) entry, and Dispatch calls the entries that match, in the order they were
 * added. RemvoeListener drops every entry of one owner.
 */
using System;
using System.Collections.Generic;

namespace BraneZo
{
    /// <summary>
    /// Handlers by event name, each kept with its owner so that RemvoeListener drops all of an
    /// owner's handlers.
    /// </summary>
    public class EventControl
    {
        /// <summary>
        /// Duplicates are kept, so a handler added twice runs twice on each dispatch.
        /// </summary>
        private static List<(object owner, string name, Delegate handler)> _listeners = new List<(object, string, Delegate)>();

        public static void AddListener<T>(object owner, string name, Action<T> handler)
        {
            _listeners.Add((owner, name, handler));
        }

        public static void AddListener(object owner, string name, Action handler)
        {
            _listeners.Add((owner, name, handler));
        }

        public static void RemvoeListener(object owner)
        {
            _listeners.RemoveAll(l => l.owner == owner);
        }

        public static void Dispatch(object sender, string name)
        {
            // Loops over a copy, so handlers may add or remove listeners while it runs; a handler
            // removed in the middle of a pass still runs in that pass.
            foreach (var l in _listeners.ToArray())
            {
                // Entries added through the generic overload never match here, and Dispatch<T> in
                // turn skips the parameterless ones.
                if (l.name == name && l.handler is Action handler)
                {
                    handler();
                }
            }
        }

        public static void Dispatch<T>(object sender, string name, T arg)
        {
            foreach (var l in _listeners.ToArray())
            {
                if (l.name == name && l.handler is Action<T> handler)
                {
                    handler(arg);
                }
            }
        }
    }
}
