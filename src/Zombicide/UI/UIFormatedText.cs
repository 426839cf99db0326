using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI
{
    /// <summary>
    /// Text shown through a format: <see cref="UITextExtensions.Format(Text, object[])"/> puts its values in the format
    /// (the format can be localized, see LocalizeFormatedText)
    /// </summary>
    public class UIFormatedText : Text
    {
        [SerializeField]
        public string format = "{0}";
    }
}
