/*
 * Exposes the top bar's flee and settings button objects through read-only properties so other
 * code can reach them.
 */
using Selrolor.Zombicide.Ingame.UI;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UITopBarMenu : MonoBehaviour
    {
        [SerializeField]
        private GameObject _fleeButton;

        [SerializeField]
        private GameObject settingsButton;

        public GameObject FleeButton
        {
            get { return _fleeButton; }
        }

        public GameObject SettingsButton
        {
            get { return settingsButton; }
        }
    }
}
