/*
 * On Start, writes a fixed version string into a Text. It uses the serialized reference, or else a
 * Text on the same GameObject, and warns when neither exists.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.PlayRealSDK
{
    public class UIPlayRealVersion : MonoBehaviour
    {
        [SerializeField]
        private Text uiText;

        private void Start() {
            if (uiText == null) {
                uiText = GetComponent<Text>();
            }

            if (uiText == null) {
                Debug.LogWarning(Warning.GetMissingReferenceMsg("text"), this);
            }

            if (uiText != null) {
                uiText.Format("2.0.1");
            }
        }
    }
}
