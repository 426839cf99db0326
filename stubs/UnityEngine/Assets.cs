// Stand-in for UnityEngine (Unity engine): the assets: TextAsset (its bytes and text), textures, sprites, audio clips, shaders
// and materials, holding their values; nothing is drawn or played.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        [SerializeField] byte[] m_Bytes = new byte[0];

        public TextAsset() { }

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            m_Bytes = bytes;
        }

        // a byte order mark is dropped
        public string text
        {
            get
            {
                var b = m_Bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }

        public override string ToString() { return text; }
    }

    public class Texture : Object
    {
        [SerializeField] int m_Width = 1;
        [SerializeField] int m_Height = 1;

        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        internal Texture2D() { }
    }

    public sealed class Sprite : Object
    {
        [SerializeField] Rect m_Rect = new Rect(0f, 0f, 1f, 1f);

        public Rect rect { get { return m_Rect; } }
    }

    public sealed class AudioClip : Object { }

    public class Shader : Object
    {
        /// <summary>
        /// Every name gives a new Shader here, even a name no shader has. Unity's Shader.Find
        /// returns null for a name it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        [SerializeField] Shader m_Shader;

        internal Material() { }

        public Shader shader { get { return m_Shader; } set { m_Shader = value; } }
    }
}
