// Stand-in for Unity's UnityEngine.Component, Behaviour and MonoBehaviour: parts of a GameObject.
// MonoBehaviour scripts get Unity's messages by reflection (see Loop) and run coroutines and Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] private GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
            internal set { owner = value; }
        }

        public Transform transform { get { return owner == null ? null : owner.transformCache; } }

        public override string name
        {
            get { return owner == null ? base.name : owner.name; }
            set
            {
                if (owner != null)
                    owner.name = value;
                else
                    base.name = value;
            }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public bool CompareTag(string tag)
        {
            return owner.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return owner.GetComponent(type);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return owner.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return owner.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return owner.GetComponentsInChildren<T>(includeInactive);
        }

        // Engine-side hooks for built-in components (particles start on activation and so on).
        internal virtual void OnActivated()
        {
        }

        internal virtual void OnDeactivated()
        {
        }
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && !destroyed && gameObject != null && !gameObject.isAsset && gameObject.activeInHierarchy)
                {
                    if (value)
                        Loop.EnableBehaviour(mb);
                    else
                        Loop.DisableBehaviour(mb);
                }
            }
        }

        internal bool enabledFlag
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awakeCalled;
        [NonSerialized] internal bool enableCalled;
        [NonSerialized] internal bool startCalled;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("Coroutine couldn't be started: the routine is null.");
                return null;
            }
            if (destroyed || gameObject == null || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutines.Start(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                Coroutines.Stop(routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            if (routine != null)
                Coroutines.Stop(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            Coroutines.Invoke(this, methodName, time);
        }
    }
}
