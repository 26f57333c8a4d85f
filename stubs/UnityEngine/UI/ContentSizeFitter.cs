// Stand-in for Unity's UnityEngine.UI.ContentSizeFitter: a component the scripts only enable and disable.
namespace UnityEngine.UI
{
    public class ContentSizeFitter : MonoBehaviour
    {
    }
}
