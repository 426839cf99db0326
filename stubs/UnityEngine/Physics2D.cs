// Stand-in for UnityEngine (Unity engine): 2D colliders and Physics2D overlap queries over the active colliders'
// world positions and sizes (no rotation); nothing is simulated.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        [SerializeField] Vector2 m_Offset;

        public Vector2 offset { get { return m_Offset; } set { m_Offset = value; } }

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.TransformPoint(m_Offset), Vector3.zero); }
        }

        internal virtual bool Contains(Vector2 point)
        {
            var b = bounds;
            return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
        }

        internal bool Overlaps(Vector2 min, Vector2 max)
        {
            var b = bounds;
            return b.min.x <= max.x && b.max.x >= min.x && b.min.y <= max.y && b.max.y >= min.y;
        }

        internal virtual bool OverlapsCircle(Vector2 center, float radius)
        {
            var b = bounds;
            float x = Mathf.Clamp(center.x, b.min.x, b.max.x), y = Mathf.Clamp(center.y, b.min.y, b.max.y);
            return (new Vector2(x, y) - center).sqrMagnitude <= radius * radius;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] Vector2 m_Size = Vector2.one;

        public Vector2 size { get { return m_Size; } set { m_Size = value; } }

        public override Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(offset), new Vector3(Mathf.Abs(m_Size.x * s.x), Mathf.Abs(m_Size.y * s.y), 0f));
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        [SerializeField] float m_Radius = 0.5f;

        float WorldRadius { get { var s = transform.lossyScale; return m_Radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }

        public override Bounds bounds
        {
            get
            {
                float r = WorldRadius;
                return new Bounds(transform.TransformPoint(offset), new Vector3(2f * r, 2f * r, 0f));
            }
        }

        internal override bool Contains(Vector2 point)
        {
            float r = WorldRadius;
            return (point - (Vector2)bounds.center).sqrMagnitude <= r * r;
        }

        internal override bool OverlapsCircle(Vector2 center, float radius)
        {
            float r = WorldRadius + radius;
            return (center - (Vector2)bounds.center).sqrMagnitude <= r * r;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// The default mask in these queries includes every layer; Unity's default,
        /// DefaultRaycastLayers, leaves out the Ignore Raycast layer.
        /// </summary>
        public const int AllLayers = -1;

        static List<Collider2D> Colliders(int layerMask)
        {
            var list = new List<Collider2D>();
            foreach (var go in Engine.LiveGameObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (var c in go.components)
                    if (c is Collider2D col && col.enabled) list.Add(col);
            }
            return list;
        }

        /// <summary>
        /// The first match in scene order is returned here; Unity returns the overlapping collider
        /// with the lowest Z coordinate.
        /// </summary>
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = AllLayers)
        {
            foreach (var c in Colliders(layerMask)) if (c.Contains(point)) return c;
            return null;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = AllLayers)
        {
            foreach (var c in Colliders(layerMask)) if (c.OverlapsCircle(point, radius)) return c;
            return null;
        }

        public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask = AllLayers)
        {
            var min = new Vector2(Mathf.Min(pointA.x, pointB.x), Mathf.Min(pointA.y, pointB.y));
            var max = new Vector2(Mathf.Max(pointA.x, pointB.x), Mathf.Max(pointA.y, pointB.y));
            return Colliders(layerMask).FindAll(c => c.Overlaps(min, max)).ToArray();
        }
    }
}
