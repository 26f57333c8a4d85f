// Stand-in for Unity's Object.Instantiate: clones a GameObject hierarchy (or a ScriptableObject
// or other asset) with its components and their field values. References that lead inside the
// cloned hierarchy point at the clones; lists, arrays, dictionaries and [Serializable] class
// values are copied, as Unity's serializer copies them; other objects (delegates, runtime helpers)
// keep what the new component's constructor gave them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, KeyValuePair<Vector3, Quaternion>? placement)
        {
            if (Object.IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceGo = original as GameObject;
            if (sourceGo == null && original is Component)
                sourceGo = ((Component)original).gameObject;
            if (sourceGo == null)
                return CloneAsset(original);

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(sourceGo, map);
            Transform srcT = sourceGo.transform;
            if (srcT.parent != null)
            {
                // A clone starts as a root object where the original stands in the world.
                root.transform.m_LocalPosition = srcT.position;
                root.transform.m_LocalRotation = srcT.rotation;
                root.transform.m_LocalScale = srcT.lossyScale;
            }
            CopyComponentFields(map);
            foreach (object copy in map.Values)
            {
                if (copy is ISerializationCallbackReceiver)
                    ((ISerializationCallbackReceiver)copy).OnAfterDeserialize();
            }
            root.name = sourceGo.name + "(Clone)";

            bool asAsset = parent != null && parent.gameObject.isAsset;
            if (parent != null)
                root.transform.SetParent(parent, worldPositionStays);
            if (placement.HasValue)
            {
                root.transform.position = placement.Value.Key;
                root.transform.rotation = placement.Value.Value;
            }
            if (!asAsset)
                Loop.AddTreeToScene(root);
            return (Object)map[original];
        }

        private static Object CloneAsset(Object original)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
            map[original] = copy;
            if (original is ISerializationCallbackReceiver)
                ((ISerializationCallbackReceiver)original).OnBeforeSerialize();
            CopyFields(original, copy, map);
            copy.name = original.name + "(Clone)";
            if (copy is ISerializationCallbackReceiver)
                ((ISerializationCallbackReceiver)copy).OnAfterDeserialize();
            return copy;
        }

        private static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name, true);
            map[source] = copy;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelfFlag = source.activeSelfFlag;

            Transform st = source.transform;
            if (st is RectTransform)
            {
                copy.transform.ReplaceWith(new RectTransform());
                ((RectTransform)copy.transform).CopyRectFrom((RectTransform)st);
            }
            Transform ct = copy.transform;
            ct.m_LocalPosition = st.m_LocalPosition;
            ct.m_LocalRotation = st.m_LocalRotation;
            ct.m_LocalScale = st.m_LocalScale;
            map[st] = ct;

            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                    continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in st.children)
            {
                if (child.gameObject.destroyed)
                    continue;
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parentTransform = ct;
                ct.children.Add(childCopy.transform);
            }
            return copy;
        }

        private static void CopyComponentFields(Dictionary<object, object> map)
        {
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
            {
                Component source = pair.Key as Component;
                if (source == null || source is Transform)
                    continue;
                Component copy = (Component)pair.Value;
                if (source is ISerializationCallbackReceiver)
                    ((ISerializationCallbackReceiver)source).OnBeforeSerialize();
                Behaviour b = source as Behaviour;
                if (b != null)
                    ((Behaviour)copy).enabledFlag = b.enabledFlag;
                CopyFields(source, copy, map);
            }
        }

        private static List<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> list;
            if (fieldCache.TryGetValue(type, out list))
                return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour)
                && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
#pragma warning disable SYSLIB0050 // [NonSerialized] is what Unity's serializer reads too
                    // Every instance field that is neither [NonSerialized] nor a constant is
                    // copied, private and readonly ones included; Unity's Instantiate copies only
                    // public or [SerializeField] fields that are not readonly, and the rest keep
                    // the clone's constructor values.
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsLiteral)
#pragma warning restore SYSLIB0050
                        continue;
                    list.Add(f);
                }
            }
            fieldCache[type] = list;
            return list;
        }

        private static void CopyFields(object source, object copy, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Fields(source.GetType()))
            {
                object value = f.GetValue(source);
                bool keep;
                object copied = CopyValue(value, f.FieldType, map, out keep);
                if (!keep)
                    f.SetValue(copy, copied);
            }
        }

        // Returns the value for the clone; `keepNew` means: leave what the new object already holds.
        private static object CopyValue(object value, Type declared, Dictionary<object, object> map, out bool keepNew)
        {
            keepNew = false;
            // A null field stays null in the clone; for a field of a [Serializable] class type,
            // Unity's serializer stores no null and gives the clone a new instance instead.
            if (value == null)
                return null;
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || value is decimal)
                return value;
            if (value is Object)
            {
                object mapped;
                return map.TryGetValue(value, out mapped) ? mapped : value;
            }
            if (value is Delegate)
            {
                keepNew = true;
                return null;
            }
            object done;
            if (!type.IsValueType && map.TryGetValue(value, out done))
                return done;
            if (type.IsArray)
            {
                Array src = (Array)value;
                Array arr = Array.CreateInstance(type.GetElementType(), src.Length);
                map[value] = arr;
                for (int i = 0; i < src.Length; i++)
                {
                    bool k;
                    arr.SetValue(CopyValue(src.GetValue(i), type.GetElementType(), map, out k), i);
                    if (k)
                        return Uncopyable(value, map, out keepNew);
                }
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)value;
                IList list = (IList)Activator.CreateInstance(type, src.Count);
                map[value] = list;
                foreach (object item in src)
                {
                    bool k;
                    list.Add(CopyValue(item, typeof(object), map, out k));
                    if (k)
                        return Uncopyable(value, map, out keepNew);
                }
                return list;
            }
            // Dictionaries are copied here with the source's comparer; Unity's serializer does not
            // serialize dictionaries, so in Unity the clone keeps whatever dictionary its
            // constructor made.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                IDictionary src = (IDictionary)value;
                object comparer = type.GetProperty("Comparer").GetValue(value);
                IDictionary dict = (IDictionary)Activator.CreateInstance(type, comparer);
                map[value] = dict;
                foreach (DictionaryEntry e in src)
                {
                    bool k1;
                    bool k2;
                    object key = CopyValue(e.Key, typeof(object), map, out k1);
                    object item = CopyValue(e.Value, typeof(object), map, out k2);
                    if (k1 || k2)
                        return Uncopyable(value, map, out keepNew);
                    dict[key] = item;
                }
                return dict;
            }
            // Any struct is copied here, whatever its attributes, and one with reference fields is
            // copied field by field; Unity serializes a custom struct only when it is marked
            // [Serializable].
            if (type.IsValueType)
            {
                if (!HasReferences(type))
                    return value;
                object boxed = RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, boxed, map);
                return boxed;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false))
            {
                object obj = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true)
                    : RuntimeHelpers.GetUninitializedObject(type);
                // Because the copy is registered in map before its fields are copied, fields that
                // share one instance in the source share one copy in the clone; Unity's serializer
                // gives each such field its own copy.
                map[value] = obj;
                CopyFields(value, obj, map);
                return obj;
            }
            keepNew = true;
            return null;
        }

        private static object Uncopyable(object value, Dictionary<object, object> map, out bool keepNew)
        {
            map.Remove(value);
            keepNew = true;
            return null;
        }

        private static bool HasReferences(Type valueType)
        {
            foreach (FieldInfo f in valueType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                Type t = f.FieldType;
                if (!t.IsPrimitive && !t.IsEnum && (!t.IsValueType || HasReferences(t)))
                    return true;
            }
            return false;
        }
    }
}
