// Stand-in for Unity's UnityEngine.Events.UnityEvent and UnityEvent<T0>: events whose runtime
// listeners run in the order they were added.
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddCall(call); }

        public void RemoveListener(UnityAction call) { RemoveCall(call); }

        public void Invoke()
        {
            InvokePersistent();
            foreach (Delegate call in PrepareInvoke())
                ((UnityAction)call)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(call); }

        public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }

        /// <summary>
        /// Unlike the no-argument Invoke, this never runs persistent listeners, while Unity's
        /// UnityEvent&lt;T0&gt; runs them too.
        /// </summary>
        public void Invoke(T0 arg0)
        {
            foreach (Delegate call in PrepareInvoke())
                ((UnityAction<T0>)call)(arg0);
        }
    }
}
