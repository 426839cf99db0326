using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.Tutorial
{
    /// <summary> The speech bubble holding the text of a tutorial message. </summary>
    public class UITutorialSpeachBubble : MonoBehaviour
    {
        [SerializeField]
        private Text uiText;

        public Text UIText
        {
            get
            {
                if (this.uiText == null)
                {
                    this.uiText = this.GetComponentInChildren<Text>(true);
                }

                return this.uiText;
            }
        }
    }
}
