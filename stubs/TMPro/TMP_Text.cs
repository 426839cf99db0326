// Stand-in for TextMesh Pro (TMPro): TMP_Text and its UI and world versions, holding their text and color; textInfo counts the
// characters the text shows (rich-text tags left out). Nothing is drawn.
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] string m_text = "";
        [SerializeField] int m_maxVisibleCharacters = 99999;

        public virtual string text { get { return m_text; } set { m_text = value ?? ""; } }

        public int maxVisibleCharacters { get { return m_maxVisibleCharacters; } set { m_maxVisibleCharacters = value; } }

        public TMP_TextInfo textInfo { get { return new TMP_TextInfo(StripTags(m_text).Length); } }

        static string StripTags(string s)
        {
            var sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                int close = s[i] == '<' ? s.IndexOf('>', i + 1) : -1;
                if (close > i + 1 && s[i + 1] != ' ') { i = close; continue; }
                sb.Append(s[i]);
            }
            return sb.ToString();
        }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }

    public class TMP_TextInfo
    {
        public TMP_TextInfo(int characterCount) { this.characterCount = characterCount; }

        public int characterCount;
    }
}
