// Stand-in for Odin's SerializedScriptableObject (Sirenix.OdinInspector): a ScriptableObject base whose
// subclasses may override the serialization hooks. Odin's own serializer isn't rebuilt; the
// engine stand-in copies fields itself and calls neither hook.
using UnityEngine;

namespace Sirenix.OdinInspector
{
    public abstract class SerializedScriptableObject : ScriptableObject
    {
        protected virtual void OnAfterDeserialize()
        {
        }

        protected virtual void OnBeforeSerialize()
        {
        }
    }
}
