// Stand-in for Unity's UnityEngine.UI.Graphic and MaskableGraphic: the drawable UI element's
// state (color, material, raycast target); nothing is drawn.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private Material m_Material;
        [SerializeField] private bool m_RaycastTarget = true;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        /// <summary>
        /// With no material set, this stub returns null, whereas Unity's getter falls back to the
        /// default material.
        /// </summary>
        public virtual Material material
        {
            get { return m_Material; }
            set { m_Material = value; }
        }

        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        public RectTransform rectTransform
        {
            get
            {
                RectTransform rt = transform as RectTransform;
                return rt != null ? rt : GetComponent<RectTransform>();
            }
        }

        public virtual void SetNativeSize()
        {
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
