// Stand-in for Unity's UnityEngine.ScriptableObject: a data asset outside any scene.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            Loop.Send(so, "Awake");
            Loop.Send(so, "OnEnable");
            return so;
        }
    }
}

namespace UnityEngine
{
    // Stand-in for Unity's ISerializationCallbackReceiver: Instantiate calls OnBeforeSerialize on
    // the original and OnAfterDeserialize on the clone, as Unity's serializer does when it copies.
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();

        void OnAfterDeserialize();
    }
}
