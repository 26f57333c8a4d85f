// Stand-in for Unity's UnityEngine.Transform and RectTransform: the hierarchy (parent, ordered
// children) and local position/rotation/scale, with world values worked out through the parents.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        [NonSerialized] internal Vector3 m_LocalPosition = Vector3.zero;
        [NonSerialized] internal Quaternion m_LocalRotation = Quaternion.identity;
        [NonSerialized] internal Vector3 m_LocalScale = Vector3.one;

        internal Transform()
        {
        }

        // Puts `other` (a new RectTransform) in this Transform's place: same values, parent and children.
        internal void ReplaceWith(Transform other)
        {
            GameObject go = gameObject;
            other.gameObject = go;
            other.m_LocalPosition = m_LocalPosition;
            other.m_LocalRotation = m_LocalRotation;
            other.m_LocalScale = m_LocalScale;
            other.parentTransform = parentTransform;
            if (parentTransform != null)
                parentTransform.children[parentTransform.children.IndexOf(this)] = other;
            foreach (Transform child in children)
            {
                child.parentTransform = other;
                other.children.Add(child);
            }
            children.Clear();
            go.components[go.components.IndexOf(this)] = other;
            go.transformCache = other;
            destroyed = true;
        }

        // ---- hierarchy ----

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        internal Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentTransform != null)
                    t = t.parentTransform;
                return t;
            }
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (IsNull(parent))
                parent = null;
            if (ReferenceEquals(parent, parentTransform))
                return;
            for (Transform p = parent; p != null; p = p.parentTransform)
            {
                if (p == this)
                {
                    Debug.LogError("SetParent: a transform can't become a child of itself or of its children.");
                    return;
                }
            }
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            Vector3 worldScale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;

            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = parent;
            if (parent != null)
                parent.children.Add(this);

            if (worldPositionStays)
            {
                position = worldPos;
                rotation = worldRot;
                Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
                m_LocalScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
            }

            if (parent != null && parent.gameObject.isAsset && !gameObject.isAsset)
            {
                Loop.MoveToAssets(gameObject);
                return;
            }
            if (gameObject.isAsset)
                return;
            bool nowActive = gameObject.activeInHierarchy;
            if (wasActive != nowActive)
            {
                if (nowActive)
                    Loop.Activate(gameObject);
                else
                    Loop.Deactivate(gameObject);
            }
        }

        public int childCount { get { return children.Count; } }

        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
        /// throws a UnityException ("Transform child out of bounds").
        /// </summary>
        public Transform GetChild(int index)
        {
            return children[index];
        }

        public int GetSiblingIndex()
        {
            return parentTransform == null ? Loop.RootIndex(gameObject) : parentTransform.children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null)
            {
                Loop.SetRootIndex(gameObject, index);
                return;
            }
            List<Transform> list = parentTransform.children;
            list.Remove(this);
            if (index < 0)
                index = 0;
            if (index > list.Count)
                index = list.Count;
            list.Insert(index, this);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        // ---- local values ----

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { m_LocalRotation = Quaternion.Euler(value); }
        }

        // ---- world values ----

        public Vector3 position
        {
            get
            {
                if (parentTransform == null)
                    return m_LocalPosition;
                return parentTransform.TransformPoint(m_LocalPosition);
            }
            set
            {
                if (parentTransform == null)
                    m_LocalPosition = value;
                else
                    m_LocalPosition = parentTransform.InverseTransformPoint(value);
            }
        }

        public Quaternion rotation
        {
            get
            {
                if (parentTransform == null)
                    return m_LocalRotation;
                return parentTransform.rotation * m_LocalRotation;
            }
            set
            {
                if (parentTransform == null)
                    m_LocalRotation = value;
                else
                    m_LocalRotation = Quaternion.Inverse(parentTransform.rotation) * value;
            }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>
        /// This multiplies the scales axis by axis and ignores rotation, so it matches Unity only
        /// when no rotated ancestor has a non-uniform scale; Unity derives lossyScale from the full
        /// world matrix. TransformPoint and InverseTransformPoint use this value, so they differ
        /// from Unity in that case too.
        /// </summary>
        internal Vector3 lossyScale
        {
            get
            {
                if (parentTransform == null)
                    return m_LocalScale;
                return Vector3.Scale(parentTransform.lossyScale, m_LocalScale);
            }
        }

        internal Vector3 TransformPoint(Vector3 localPoint)
        {
            return position + rotation * Vector3.Scale(lossyScale, localPoint);
        }

        internal Vector3 InverseTransformPoint(Vector3 worldPoint)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (worldPoint - position);
            Vector3 s = lossyScale;
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }

        public void Rotate(Vector3 eulers)
        {
            m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers);
        }

        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }
    }

    public sealed class RectTransform : Transform
    {
        [NonSerialized] private Vector2 m_SizeDelta = new Vector2(100f, 100f);
        [NonSerialized] private Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        [NonSerialized] private Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        [NonSerialized] private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        internal RectTransform()
        {
        }

        internal void CopyRectFrom(RectTransform other)
        {
            m_SizeDelta = other.m_SizeDelta;
            m_AnchorMin = other.m_AnchorMin;
            m_AnchorMax = other.m_AnchorMax;
            m_Pivot = other.m_Pivot;
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        internal Vector2 anchorMin
        {
            get { return m_AnchorMin; }
            set { m_AnchorMin = value; }
        }

        internal Vector2 anchorMax
        {
            get { return m_AnchorMax; }
            set { m_AnchorMax = value; }
        }

        internal Vector2 pivot
        {
            get { return m_Pivot; }
            set { m_Pivot = value; }
        }

        private Rect ParentRect
        {
            get
            {
                RectTransform p = parentTransform as RectTransform;
                return p == null ? new Rect(0f, 0f, 0f, 0f) : p.rect;
            }
        }

        // The size: the parent's size between the anchors plus sizeDelta.
        public Rect rect
        {
            get
            {
                Rect pr = ParentRect;
                float w = pr.width * (m_AnchorMax.x - m_AnchorMin.x) + m_SizeDelta.x;
                float h = pr.height * (m_AnchorMax.y - m_AnchorMin.y) + m_SizeDelta.y;
                return new Rect(-m_Pivot.x * w, -m_Pivot.y * h, w, h);
            }
        }

        // The point in the parent that the anchors (weighted by the pivot) stand for.
        private Vector2 AnchorReference
        {
            get
            {
                Rect pr = ParentRect;
                float ax = m_AnchorMin.x + (m_AnchorMax.x - m_AnchorMin.x) * m_Pivot.x;
                float ay = m_AnchorMin.y + (m_AnchorMax.y - m_AnchorMin.y) * m_Pivot.y;
                return new Vector2(pr.x + pr.width * ax, pr.y + pr.height * ay);
            }
        }

        internal Vector2 anchoredPosition
        {
            get
            {
                Vector2 a = AnchorReference;
                return new Vector2(m_LocalPosition.x - a.x, m_LocalPosition.y - a.y);
            }
            set
            {
                Vector2 a = AnchorReference;
                m_LocalPosition = new Vector3(value.x + a.x, value.y + a.y, m_LocalPosition.z);
            }
        }

        public Vector2 offsetMax
        {
            get
            {
                Vector2 ap = anchoredPosition;
                return new Vector2(ap.x + m_SizeDelta.x * (1f - m_Pivot.x), ap.y + m_SizeDelta.y * (1f - m_Pivot.y));
            }
        }
    }
}
