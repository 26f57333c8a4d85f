// Stand-in for Unity's UnityEngine.Object: the base of every engine object, with Unity's null
// (a destroyed object compares equal to null and converts to false), Instantiate, Destroy,
// DontDestroyOnLoad and FindObject(s)OfType.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] private string objectName;
        [NonSerialized] private static int nextInstanceId = 1;
        [NonSerialized] private readonly int instanceId = nextInstanceId++;

        internal int InstanceId { get { return instanceId; } }

        public virtual string name
        {
            get { return objectName ?? ""; }
            set { objectName = value; }
        }

        internal static bool IsNull(Object o)
        {
            // A component made with `new` has no object behind it, so it is null as in Unity.
            return ReferenceEquals(o, null) || o.destroyed || (o is Component c && ReferenceEquals(c.gameObject, null));
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
                return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (ReferenceEquals(o, null) && other != null)
                return false;
            return this == o;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // ---- Instantiate ----

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null, false, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent, false, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, null, false, new KeyValuePair<Vector3, Quaternion>(position, rotation));
        }

        // ---- Destroy ----

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj))
                return;
            if (obj is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                return;
            }
            Loop.ScheduleDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component)
                go = ((Component)target).gameObject;
            if (go == null)
                return;
            // Marks the root of whatever object is passed, so a call on a child or on a child's
            // component keeps its whole hierarchy. Unity instead warns that DontDestroyOnLoad only
            // works for root GameObjects and does not preserve the object. Nothing is moved into a
            // separate scene either.
            go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        // ---- Find ----

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Object o in Loop.FindActive(typeof(T)))
                return (T)o;
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (Object o in Loop.FindActive(typeof(T)))
                found.Add((T)o);
            return found.ToArray();
        }

    }
}
