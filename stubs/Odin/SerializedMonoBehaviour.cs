// Stand-in for Odin's SerializedMonoBehaviour (Sirenix.OdinInspector): a MonoBehaviour base whose
// subclasses may override the serialization hooks. Odin's own serializer isn't rebuilt; the
// engine stand-in copies fields itself and calls neither hook.
using UnityEngine;

namespace Sirenix.OdinInspector
{
    public abstract class SerializedMonoBehaviour : MonoBehaviour
    {
        protected virtual void OnAfterDeserialize()
        {
        }

        protected virtual void OnBeforeSerialize()
        {
        }
    }
}
