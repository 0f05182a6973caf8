/*
 * Sends named events to listeners, which are kept per name in UnityEvents. Two dictionaries map
 * ids to names and names to ids. The int overloads turn the id into a name before anything else.
 * An id that was never defined falls back to its decimal text, so it still works as a name. Each
 * new event looks up its name to fill in its id and keeps -1 when the name was never defined.
 * Queued events wait in a first-in, first-out queue until Tick sends them.
 */
using System.Collections.Generic;
using UnityEngine.Events;

namespace cs
{
    public class Event
    {
        public int id = -1;
        public string name;
        public object[] args;
    }

    /// <summary>
    /// Events are keyed by name; DefineEvent gives an id its name. SendEventImmediate dispatches at
    /// once, SendEvent queues until the next Tick, with at most Setting's MaxEventCount waiting.
    /// </summary>
    public class EventSystem : Singleton<EventSystem>, IUpdate
    {
        private Dictionary<int, string> m_dictIDToName = new Dictionary<int, string>();
        private Dictionary<string, int> m_dictNameToID = new Dictionary<string, int>();
        private Dictionary<string, UnityEvent<Event>> m_dictListeners = new Dictionary<string, UnityEvent<Event>>();
        private Queue<Event> m_queueEvents = new Queue<Event>();

        public void DefineEvent(int a_nID, string a_strName)
        {
            // Redefining id 1 from "a" to "b" leaves "a" still mapped to 1 in the name-to-id map.
            m_dictIDToName[a_nID] = a_strName;
            m_dictNameToID[a_strName] = a_nID;
        }

        public void AddListener(string a_strName, UnityAction<Event> a_listener)
        {
            UnityEvent<Event> listeners;
            // The listener set for a name is created on first use and is kept even after it is
            // emptied.
            if (!m_dictListeners.TryGetValue(a_strName, out listeners))
            {
                listeners = new UnityEvent<Event>();
                m_dictListeners[a_strName] = listeners;
            }
            listeners.AddListener(a_listener);
        }

        public void AddListener(int a_nID, UnityAction<Event> a_listener)
        {
            AddListener(_GetName(a_nID), a_listener);
        }

        public void RemoveListener(string a_strName, UnityAction<Event> a_listener)
        {
            UnityEvent<Event> listeners;
            // Removing a listener from a name that has no listener set does nothing.
            if (m_dictListeners.TryGetValue(a_strName, out listeners))
                listeners.RemoveListener(a_listener);
        }

        public void SendEventImmediate(string a_strName, params object[] a_args)
        {
            _Dispatch(_CreateEvent(a_strName, a_args));
        }

        public void SendEventImmediate(int a_nID, params object[] a_args)
        {
            _Dispatch(_CreateEvent(_GetName(a_nID), a_args));
        }

        public void SendEvent(string a_strName, params object[] a_args)
        {
            Setting setting = Setting.Get();
            // With no Setting there is no cap. Otherwise, once the queue holds MaxEventCount
            // events, a new one is logged and dropped: with a cap of 100, the 101st is rejected.
            if (setting != null && m_queueEvents.Count >= setting.MaxEventCount)
            {
                Logger.Error("事件队列已满，丢弃事件{0}", a_strName);
                return;
            }
            m_queueEvents.Enqueue(_CreateEvent(a_strName, a_args));
        }

        public void SendEvent(int a_nID, params object[] a_args)
        {
            SendEvent(_GetName(a_nID), a_args);
        }

        public void Tick(float a_fElapsed)
        {
            // Events queued by a listener wait for the next tick.
            int nCount = m_queueEvents.Count;
            // Each event that was queued before this tick is sent once, in the order it was sent.
            for (int i = 0; i < nCount; ++i)
            {
                _Dispatch(m_queueEvents.Dequeue());
            }
        }

        private string _GetName(int a_nID)
        {
            string strName;
            if (m_dictIDToName.TryGetValue(a_nID, out strName))
                return strName;
            // An undefined id becomes its number as text, so 1000 becomes "1000".
            return a_nID.ToString();
        }

        private Event _CreateEvent(string a_strName, object[] a_args)
        {
            Event evt = new Event();
            evt.name = a_strName;
            evt.args = a_args;
            int nID;
            if (m_dictNameToID.TryGetValue(a_strName, out nID))
                evt.id = nID;
            return evt;
        }

        private void _Dispatch(Event a_event)
        {
            UnityEvent<Event> listeners;
            // An event whose name has no listener set is dropped without any message.
            if (m_dictListeners.TryGetValue(a_event.name, out listeners))
                listeners.Invoke(a_event);
        }

        protected override void _Initialize()
        {
        }

        protected override void _Clear()
        {
            // Event definitions survive _Clear; only the listeners and queued events are removed.
            m_dictListeners.Clear();
            m_queueEvents.Clear();
        }
    }
}
