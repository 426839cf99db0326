// Stand-in for UnityEngine (Unity engine): cameras, renderers and gizmos as plain values; nothing is drawn.
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] int m_SortingOrder;
        [SerializeField] Material m_Material;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
        // made on first use when none is set, with the default sprite shader, as Unity does
        public Material material
        {
            get { return m_Material != null ? m_Material : (m_Material = new Material { name = "Sprites-Default", shader = Shader.Find("Sprites/Default") }); }
            set { m_Material = value; }
        }

        /// <summary>
        /// A zero-size box at the position; Unity's bounds enclose the drawn geometry in world
        /// space.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }

        // 100 pixels a unit, scaled by the object's scale
        public override Bounds bounds
        {
            get
            {
                // The sprite's own pixels per unit and pivot are ignored and the box is centered
                // on the position, which Unity's bounds are not when the pivot is off center.
                var size = m_Sprite == null ? Vector2.zero : new Vector2(m_Sprite.rect.width, m_Sprite.rect.height) / 100f;
                var scale = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(size.x * scale.x, size.y * scale.y, 0f));
            }
        }
    }

    public class LineRenderer : Renderer
    {
        [SerializeField] Vector3[] m_Positions = new Vector3[0];

        public int positionCount
        {
            get { return m_Positions.Length; }
            set { Array.Resize(ref m_Positions, value); }
        }
        public void SetVertexCount(int count) { positionCount = count; }
        public void SetPositions(Vector3[] positions) { m_Positions = (Vector3[])positions.Clone(); }
    }

    public class TextMesh : Component
    {
        [SerializeField] string m_Text = "";

        public string text { get { return m_Text; } set { m_Text = value; } }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission { get; set; } = true;
    }

    // orthographic, looking down +z: screen points map linearly to world x/y
    public class Camera : Behaviour
    {
        [SerializeField] float m_OrthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (var go in Engine.LiveGameObjects())
                {
                    if (!go.activeInHierarchy || !go.CompareTag("MainCamera")) continue;
                    var cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
        public float aspect { get { return Screen.width / (float)Screen.height; } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            // Camera rotation is ignored here; only the position counts, while Unity also applies
            // the camera's rotation.
            var c = transform.position;
            float halfH = m_OrthographicSize, halfW = halfH * aspect;
            return new Vector3((position.x - c.x + halfW) / (2f * halfW) * Screen.width,
                               (position.y - c.y + halfH) / (2f * halfH) * Screen.height,
                               position.z - c.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var p = WorldToScreenPoint(position);
            return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var c = transform.position;
            float halfH = m_OrthographicSize, halfW = halfH * aspect;
            return new Vector3(position.x / Screen.width * 2f * halfW - halfW + c.x,
                               position.y / Screen.height * 2f * halfH - halfH + c.y,
                               position.z + c.z);
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawIcon(Vector3 center, string name, bool allowScaling = true) { }
    }
}
