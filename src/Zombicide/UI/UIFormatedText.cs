using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI
{
    // Filled by UITextExtensions.Format; the format can be localized (LocalizeFormatedText)
    public class UIFormatedText : Text
    {
        [SerializeField]
        public string format = "{0}";
    }
}
