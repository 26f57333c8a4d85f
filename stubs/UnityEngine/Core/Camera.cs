// Stand-in for Unity's UnityEngine.Camera: keeps its projection settings and converts between
// screen points (Screen.width x Screen.height pixels) and world points, for an orthographic or a
// perspective camera looking along +z from its transform's position.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        private float m_OrthographicSize = 5f;
        private bool m_Orthographic;
        private float m_FieldOfView = 60f;

        // The first enabled camera tagged MainCamera, else the first enabled camera.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera c in Loop.cameras)
                {
                    if (c.destroyed || !c.enabled || !c.gameObject.activeInHierarchy)
                        continue;
                    if (c.CompareTag("MainCamera"))
                        return c;
                    if (first == null)
                        first = c;
                }
                return first;
            }
        }

        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        public bool orthographic
        {
            get { return m_Orthographic; }
            set { m_Orthographic = value; }
        }

        public float fieldOfView
        {
            get { return m_FieldOfView; }
            set { m_FieldOfView = value; }
        }

        public float aspect
        {
            get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; }
        }

        // Half the visible height at the given distance in front of the camera.
        private float HalfHeight(float distance)
        {
            if (m_Orthographic)
                return m_OrthographicSize;
            return distance * Mathf.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
        }

        // position.z is the distance in front of the camera (as in Unity).
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            float halfH = HalfHeight(position.z);
            float halfW = halfH * aspect;
            float nx = Screen.width == 0 ? 0f : position.x / Screen.width * 2f - 1f;
            float ny = Screen.height == 0 ? 0f : position.y / Screen.height * 2f - 1f;
            return new Vector3(cam.x + nx * halfW, cam.y + ny * halfH, cam.z + position.z);
        }
    }
}
