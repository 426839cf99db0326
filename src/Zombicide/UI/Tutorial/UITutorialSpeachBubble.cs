/*
 * Holds a speech bubble's Text. When the field is unset, the first Text among its children,
 * inactive ones included, is found once and then cached.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.Tutorial
{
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
