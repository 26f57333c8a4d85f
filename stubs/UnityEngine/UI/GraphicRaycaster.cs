// Stand-in for Unity's UnityEngine.UI.GraphicRaycaster: a component the scripts add and destroy;
// the host's taps go to controls by path, so it casts no rays.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : MonoBehaviour
    {
    }
}
