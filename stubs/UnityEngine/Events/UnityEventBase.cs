// Stand-in for Unity's UnityEngine.Events.UnityEventBase: the list of runtime listeners of an event,
// and the persistent ones a scene or prefab file sets (a target object's method by name, with an
// optional int argument), which are cloned with their object and run before the runtime ones.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        readonly List<Delegate> m_Calls = new List<Delegate>();
        [SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        [Serializable]
        class PersistentCall
        {
            public Object m_Target;
            public string m_MethodName;
            public bool m_HasArgument;
            public int m_IntArgument;
        }

        // As the inspector sets a listener: the builders of the host call it on prefabs.
        public void AddPersistentListener(Object target, string methodName)
        {
            m_PersistentCalls.Add(new PersistentCall { m_Target = target, m_MethodName = methodName });
        }

        public void AddPersistentListener(Object target, string methodName, int argument)
        {
            m_PersistentCalls.Add(new PersistentCall { m_Target = target, m_MethodName = methodName, m_HasArgument = true, m_IntArgument = argument });
        }

        protected void InvokePersistent()
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                if (call.m_Target == null)
                    continue;
                MethodInfo method = call.m_Target.GetType().GetMethod(call.m_MethodName, BindingFlags.Instance | BindingFlags.Public,
                    null, call.m_HasArgument ? new[] { typeof(int) } : Type.EmptyTypes, null);
                try
                {
                    method.Invoke(call.m_Target, call.m_HasArgument ? new object[] { call.m_IntArgument } : null);
                }
                catch (TargetInvocationException exception)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                }
            }
        }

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
