// Stand-in for Unity's UnityEngine.GameObject: a named node with a Transform and components,
// active state, tag and layer. `new GameObject()` joins the active scene; a GameObject under an
// asset (see Engine.CreatePrefab) is an asset itself and gets no messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal Transform transformCache;
        [NonSerialized] internal bool activeSelfFlag = true;
        [NonSerialized] internal bool isAsset;
        [NonSerialized] internal bool dontDestroyOnLoad;
        [NonSerialized] internal int creationOrder;
        private string tagName = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            transformCache = new Transform();
            transformCache.gameObject = this;
            this.components.Add(transformCache);
            if (!asset)
                Loop.AddToScene(this);
        }

        public GameObject gameObject { get { return this; } }

        public Transform transform { get { return transformCache; } }

        /// <summary>
        /// Any int is stored here; Unity accepts only layers 0 to 31 and logs an error for others.
        /// </summary>
        public int layer { get; set; }

        public string tag
        {
            get { return tagName; }
            // Any string is kept here and null becomes Untagged; Unity throws for a tag that is
            // not defined in the project's tag list.
            set { tagName = value ?? "Untagged"; }
        }

        public bool CompareTag(string tag)
        {
            return tagName == tag;
        }

        public bool activeSelf { get { return activeSelfFlag; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed)
                    return false;
                for (Transform t = transformCache; t != null; t = t.parentTransform)
                {
                    if (!t.gameObject.activeSelfFlag)
                        return false;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (destroyed || activeSelfFlag == value)
                return;
            bool wasActive = activeInHierarchy;
            activeSelfFlag = value;
            bool nowActive = activeInHierarchy;
            if (!isAsset && wasActive != nowActive)
            {
                if (nowActive)
                    Loop.Activate(this);
                else
                    Loop.Deactivate(this);
            }
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform))
                return transformCache;
            if (componentType == typeof(RectTransform))
            {
                if (!(transformCache is RectTransform))
                    transformCache.ReplaceWith(new RectTransform());
                return transformCache;
            }
            // Only the first type of each RequireComponent is added here; Unity's attribute can
            // name up to three types and adds each one that is missing.
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (req.m_Type0 != null && GetComponent(req.m_Type0) == null)
                    AddComponent(req.m_Type0);
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            Loop.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            Component c = GetComponent(typeof(T));
            return c == null ? default(T) : (T)(object)c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                    return c;
            }
            return null;
        }

        internal T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T)
                    list.Add((T)(object)c);
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            Component c = FindInChildren(transformCache, typeof(T), includeInactive);
            return c == null ? default(T) : (T)(object)c;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(transformCache, includeInactive, list);
            return list.ToArray();
        }

        private static Component FindInChildren(Transform t, Type type, bool includeInactive)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy)
                return null;
            Component c = t.gameObject.GetComponent(type);
            if (c != null)
                return c;
            foreach (Transform child in t.children)
            {
                c = FindInChildren(child, type, includeInactive);
                if (c != null)
                    return c;
            }
            return null;
        }

        private static void CollectInChildren<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy)
                return;
            list.AddRange(t.gameObject.GetComponents<T>());
            foreach (Transform child in t.children)
                CollectInChildren(child, includeInactive, list);
        }
    }
}
