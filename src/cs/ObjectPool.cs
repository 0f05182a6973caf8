using System;
using System.Collections.Generic;

namespace cs
{
    public interface IUpdate
    {
        void Tick(float a_fElapsed);
    }

    /// <summary>
    /// Keeps released objects for reuse. The create action makes a new one when the pool is empty;
    /// the get and release actions run on every Get and Release.
    /// </summary>
    public class ObjectPool<T> where T : new()
    {
        private Stack<T> m_stackObjects = new Stack<T>();
        private Func<T> m_create;
        private Action<T> m_onGet;
        private Action<T> m_onRelease;

        public ObjectPool(Func<T> a_create, Action<T> a_onGet, Action<T> a_onRelease)
        {
            m_create = a_create;
            m_onGet = a_onGet;
            m_onRelease = a_onRelease;
        }

        public T Get()
        {
            T obj;
            if (m_stackObjects.Count > 0)
                obj = m_stackObjects.Pop();
            else
                obj = m_create != null ? m_create() : new T();
            if (m_onGet != null)
                m_onGet(obj);
            return obj;
        }

        public void Release(T a_obj)
        {
            if (m_onRelease != null)
                m_onRelease(a_obj);
            m_stackObjects.Push(a_obj);
        }

        public void Clear()
        {
            m_stackObjects.Clear();
        }
    }

    /// <summary>
    /// Shared pool of lists; a released list is emptied.
    /// </summary>
    public static class ListPool<T>
    {
        private static ObjectPool<List<T>> ms_pool = new ObjectPool<List<T>>(null, null, delegate (List<T> a_list) { a_list.Clear(); });

        public static List<T> Get()
        {
            lock (ms_pool)
                return ms_pool.Get();
        }

        public static void Release(List<T> a_list)
        {
            lock (ms_pool)
                ms_pool.Release(a_list);
        }
    }
}
