// Stand-in for Unity's UnityEngine.Events.UnityEventBase: the list of runtime listeners of an event.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        readonly List<Delegate> m_Calls = new List<Delegate>();

        protected void AddCall(Delegate call)
        {
            if (call != null)
                m_Calls.Add(call);
        }

        protected void RemoveCall(Delegate call)
        {
            m_Calls.RemoveAll(c => c.Equals(call));
        }

        public void RemoveAllListeners()
        {
            m_Calls.Clear();
        }

        // A copy, so listeners may add or remove listeners while the event runs.
        protected Delegate[] PrepareInvoke()
        {
            return m_Calls.ToArray();
        }
    }
}
