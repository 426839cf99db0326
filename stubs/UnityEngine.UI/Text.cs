// Stand-in for UnityEngine.UI (Unity UI): Text, holding its string (and, as a Graphic, its color).
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }
}
