// Stand-in for the game engine's events (UnityEngine.Events): only the members the game calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase<TAction> where TAction : Delegate
    {
        List<TAction> m_listListeners = new List<TAction>();

        public void AddListener(TAction a_call) => m_listListeners.Add(a_call);
        public void RemoveListener(TAction a_call) => m_listListeners.RemoveAll(l => l.Equals(a_call));
        public void RemoveAllListeners() => m_listListeners.Clear();

        // A copy, so a listener may remove itself while the event runs.
        protected TAction[] _Listeners() => m_listListeners.ToArray();
    }

    public class UnityEvent : UnityEventBase<UnityAction>
    {
        public void Invoke()
        {
            foreach (UnityAction call in _Listeners())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
    {
        public void Invoke(T0 a_arg0)
        {
            foreach (UnityAction<T0> call in _Listeners())
            {
                call(a_arg0);
            }
        }
    }
}
