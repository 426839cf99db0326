// Stand-in for UnityEngine.UI (Unity UI): Image, holding its sprite (and, as a Graphic, its color).
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
    }
}
