// Stand-in for Unity's 2D physics: Box and Circle colliders (axis-aligned, by their transform's
// position and scale), OnTriggerEnter2D sent to both objects when two enabled colliders on active
// objects start to overlap and one of them is a trigger (checked once a frame), and
// Physics2D.Raycast against the same colliders. LayerMask, Rigidbody2D (a field type) and
// RaycastHit2D come with it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        private int m_Mask;

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }

        private static readonly string[] builtinLayers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        // The built-in layers; a name the project does not define gives -1.
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
                return -1;
            // Only the six built-in names are known. A layer the project itself adds, such as one
            // in slot 8 or above, still gives -1 here, whereas Unity returns its index.
            return Array.IndexOf(builtinLayers, layerName);
        }
    }

    /// <summary>
    /// Empty in this stub: a body neither moves, falls nor collides, unlike Unity's Rigidbody2D,
    /// which is simulated.
    /// </summary>
    public sealed class Rigidbody2D : Component
    {
    }

    public abstract class Collider2D : Behaviour
    {
        [SerializeField] private bool m_IsTrigger;
        [SerializeField] private Vector2 m_Offset;

        public bool isTrigger
        {
            get { return m_IsTrigger; }
            set { m_IsTrigger = value; }
        }

        public Vector2 offset
        {
            get { return m_Offset; }
            set { m_Offset = value; }
        }

        internal Vector3 WorldCenter
        {
            get { return transform.TransformPoint(new Vector3(m_Offset.x, m_Offset.y, 0f)); }
        }

        internal abstract Vector2 WorldSize { get; }

        public Bounds bounds
        {
            get
            {
                Vector2 size = WorldSize;
                return new Bounds(WorldCenter, new Vector3(size.x, size.y, 0f));
            }
        }

        internal bool IsLive
        {
            get { return !destroyed && enabled && gameObject != null && !gameObject.isAsset && gameObject.activeInHierarchy; }
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        [SerializeField] private Vector2 m_Size = new Vector2(1f, 1f);

        public Vector2 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        internal override Vector2 WorldSize
        {
            get
            {
                // Only the scale is applied. The box stays axis-aligned whatever the transform's
                // rotation, whereas in Unity a rotated transform rotates the box collider.
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(m_Size.x * s.x), Math.Abs(m_Size.y * s.y));
            }
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        [SerializeField] private float m_Radius = 0.5f;

        public float radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return Math.Abs(m_Radius) * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }

        internal override Vector2 WorldSize
        {
            get
            {
                float d = WorldRadius * 2f;
                return new Vector2(d, d);
            }
        }
    }

    public struct RaycastHit2D
    {
        private Collider2D m_Collider;
        private Vector2 m_Point;
        private Vector2 m_Normal;
        private float m_Distance;

        internal RaycastHit2D(Collider2D collider, Vector2 point, Vector2 normal, float distance)
        {
            m_Collider = collider;
            m_Point = point;
            m_Normal = normal;
            m_Distance = distance;
        }

        public Collider2D collider { get { return m_Collider; } }

        public Vector2 point { get { return m_Point; } }

        internal Vector2 normal { get { return m_Normal; } }

        internal float distance { get { return m_Distance; } }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.m_Collider != null;
        }
    }

    public static class Physics2D
    {
        private static HashSet<long> touching = new HashSet<long>();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 dir = direction.normalized;
            RaycastHit2D best = new RaycastHit2D();
            float bestT = float.PositiveInfinity;
            foreach (Collider2D c in Loop.colliders.ToArray())
            {
                if (!c.IsLive || (layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                float t;
                Vector2 normal;
                if (!RayHit(c, origin, dir, out t, out normal) || t > distance || t >= bestT)
                    continue;
                bestT = t;
                best = new RaycastHit2D(c, origin + dir * t, normal, t);
            }
            return best;
        }

        private static bool RayHit(Collider2D c, Vector2 o, Vector2 d, out float t, out Vector2 normal)
        {
            Vector2 center = c.WorldCenter;
            normal = Vector2.zero;
            t = 0f;
            CircleCollider2D circle = c as CircleCollider2D;
            if (circle != null)
            {
                float r = circle.WorldRadius;
                Vector2 m = o - center;
                if (m.sqrMagnitude <= r * r)
                    return true;
                float b = Vector2.Dot(m, d);
                float cc = m.sqrMagnitude - r * r;
                float disc = b * b - cc;
                if (b > 0f || disc < 0f)
                    return false;
                t = -b - Mathf.Sqrt(disc);
                normal = (o + d * t - center).normalized;
                return true;
            }
            Vector2 half = c.WorldSize * 0.5f;
            Vector2 min = center - half;
            Vector2 max = center + half;
            if (o.x >= min.x && o.x <= max.x && o.y >= min.y && o.y <= max.y)
                return true;
            float tmin = float.NegativeInfinity;
            float tmax = float.PositiveInfinity;
            Vector2 n = Vector2.zero;
            if (!Slab(o.x, d.x, min.x, max.x, ref tmin, ref tmax, ref n, new Vector2(-1f, 0f)))
                return false;
            if (!Slab(o.y, d.y, min.y, max.y, ref tmin, ref tmax, ref n, new Vector2(0f, -1f)))
                return false;
            if (tmin < 0f)
                return false;
            t = tmin;
            normal = n;
            return true;
        }

        private static bool Slab(float o, float d, float min, float max, ref float tmin, ref float tmax, ref Vector2 n, Vector2 axisNormal)
        {
            if (Math.Abs(d) < 1e-8f)
                return o >= min && o <= max;
            float t1 = (min - o) / d;
            float t2 = (max - o) / d;
            Vector2 n1 = axisNormal;
            if (t1 > t2)
            {
                float tmp = t1;
                t1 = t2;
                t2 = tmp;
                n1 = -axisNormal;
            }
            if (t1 > tmin)
            {
                tmin = t1;
                n = n1;
            }
            tmax = Math.Min(tmax, t2);
            return tmin <= tmax;
        }

        // A collider's world shape for one frame's checks: a circle or an axis-aligned box.
        private struct Shape
        {
            public Collider2D collider;
            public bool circle;
            public Vector2 center;
            public Vector2 half;
            public float radius;
        }

        private static Shape ShapeOf(Collider2D c)
        {
            Shape s = new Shape();
            s.collider = c;
            s.center = c.WorldCenter;
            CircleCollider2D circle = c as CircleCollider2D;
            if (circle != null)
            {
                s.circle = true;
                s.radius = circle.WorldRadius;
            }
            else
            {
                s.half = c.WorldSize * 0.5f;
            }
            return s;
        }

        private static bool Overlap(Shape a, Shape b)
        {
            if (a.circle && b.circle)
            {
                float r = a.radius + b.radius;
                return (a.center - b.center).sqrMagnitude < r * r;
            }
            if (a.circle || b.circle)
            {
                Shape circle = a.circle ? a : b;
                Shape box = a.circle ? b : a;
                float cx = Mathf.Clamp(circle.center.x, box.center.x - box.half.x, box.center.x + box.half.x);
                float cy = Mathf.Clamp(circle.center.y, box.center.y - box.half.y, box.center.y + box.half.y);
                float dx = circle.center.x - cx;
                float dy = circle.center.y - cy;
                return dx * dx + dy * dy < circle.radius * circle.radius;
            }
            return Math.Abs(a.center.x - b.center.x) < a.half.x + b.half.x && Math.Abs(a.center.y - b.center.y) < a.half.y + b.half.y;
        }

        internal static void CheckTriggers()
        {
            List<Shape> live = new List<Shape>();
            foreach (Collider2D c in Loop.colliders)
            {
                if (c.IsLive)
                    live.Add(ShapeOf(c));
            }
            HashSet<long> now = new HashSet<long>();
            List<KeyValuePair<Collider2D, Collider2D>> entered = new List<KeyValuePair<Collider2D, Collider2D>>();
            for (int i = 0; i < live.Count; i++)
            {
                Shape a = live[i];
                for (int j = i + 1; j < live.Count; j++)
                {
                    Shape b = live[j];
                    // A pair only needs one trigger and must sit on two different objects. No
                    // Rigidbody2D is required, though Unity sends trigger messages only when one
                    // of the two has a Rigidbody2D. Only the entering edge is reported: no
                    // OnTriggerStay2D or OnTriggerExit2D is ever sent, unlike in Unity.
                    if ((!a.collider.isTrigger && !b.collider.isTrigger) || ReferenceEquals(a.collider.gameObject, b.collider.gameObject))
                        continue;
                    if (!Overlap(a, b))
                        continue;
                    long key = Key(a.collider, b.collider);
                    now.Add(key);
                    if (!touching.Contains(key))
                        entered.Add(new KeyValuePair<Collider2D, Collider2D>(a.collider, b.collider));
                }
            }
            touching = now;
            foreach (KeyValuePair<Collider2D, Collider2D> pair in entered)
            {
                if (pair.Key.IsLive && pair.Value.IsLive)
                    SendTrigger(pair.Key.gameObject, pair.Value);
                if (pair.Key.IsLive && pair.Value.IsLive)
                    SendTrigger(pair.Value.gameObject, pair.Key);
                // A collider switched off by the message loses the contact: on again, it enters anew.
                if (!pair.Key.IsLive || !pair.Value.IsLive)
                    touching.Remove(Key(pair.Key, pair.Value));
            }
        }

        // Sent to every script on the object, enabled or not, as Unity does.
        private static void SendTrigger(GameObject go, Collider2D other)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.destroyed && mb.awakeCalled && go.activeInHierarchy)
                    Loop.Send(mb, "OnTriggerEnter2D", other);
            }
        }

        private static long Key(Collider2D a, Collider2D b)
        {
            int x = a.InstanceId;
            int y = b.InstanceId;
            return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
        }

        internal static void Reset()
        {
            touching = new HashSet<long>();
        }
    }
}
