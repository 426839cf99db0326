/*
 * Exposes the flee popup's confirm button so other code can reach it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIFleePopup : MonoBehaviour
    {
        [SerializeField]
        private Button _confirmButton;

        public Button ConfirmButton
        {
            get { return _confirmButton; }
        }
    }
}
