/*
 * Hands out objects of T in reusable slots and identifies each by a Handle that holds a slot index
 * and a serial. Acquire reuses the most recently freed slot before growing the lists. It always
 * creates a fresh T and writes a serial one higher than any before. GetReference returns null
 * unless the handle's serial still matches its slot.
 */
using System.Collections.Generic;

namespace cs
{
    public class Handle
    {
        /// <summary>
        /// -1 marks a handle that was never acquired.
        /// </summary>
        public int index = -1;
        public int serial;
    }

    /// <summary>
    /// Slots reached through handles. Each Acquire stamps the slot with a new serial, so a handle of a
    /// released slot no longer matches once the slot is reused. Locked, because finalizers release.
    /// </summary>
    public class HandleManager<T> where T : class, new()
    {
        private List<T> m_listObjects = new List<T>();
        private List<int> m_listSerials = new List<int>();
        private Stack<int> m_stackFree = new Stack<int>();
        private int m_nSerial;

        public T Acquire(Handle a_handle)
        {
            lock (m_listObjects)
            {
                int nIndex;
                if (m_stackFree.Count > 0)
                {
                    nIndex = m_stackFree.Pop();
                }
                else
                {
                    nIndex = m_listObjects.Count;
                    m_listObjects.Add(null);
                    // Serial 0 marks a free slot; live serials start at 1.
                    m_listSerials.Add(0);
                }
                T obj = new T();
                m_listObjects[nIndex] = obj;
                m_listSerials[nIndex] = ++m_nSerial;
                a_handle.index = nIndex;
                a_handle.serial = m_nSerial;
                return obj;
            }
        }

        public T Release(Handle a_handle)
        {
            lock (m_listObjects)
            {
                // A stale or out-of-range handle releases nothing and returns null.
                T obj = GetReference(a_handle);
                if (obj != null)
                {
                    // Resetting the serial to 0 makes every handle to this slot fail GetReference
                    // until the slot is acquired again with a new serial.
                    m_listObjects[a_handle.index] = null;
                    m_listSerials[a_handle.index] = 0;
                    m_stackFree.Push(a_handle.index);
                }
                return obj;
            }
        }

        public T GetReference(Handle a_handle)
        {
            lock (m_listObjects)
            {
                if (a_handle == null || a_handle.index < 0 || a_handle.index >= m_listObjects.Count)
                    return null;
                if (m_listSerials[a_handle.index] != a_handle.serial)
                    return null;
                return m_listObjects[a_handle.index];
            }
        }
    }
}
