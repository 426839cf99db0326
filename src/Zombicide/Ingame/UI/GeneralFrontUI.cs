/*
 * Holds the front-layer widgets (top bar menu, phase indicator, interstitials manager and a locker
 * GameObject) and exposes each through a read-only getter. UIManager uses the phase indicator here
 * to announce player, zombie and spawn turns.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class GeneralFrontUI : MonoBehaviour
    {
        [SerializeField]
        private UITopBarMenu _uiTopBarMenu;

        [SerializeField]
        private PhaseIndicator _phaseIndicator;

        [SerializeField]
        private IntersitialsManager _interstitialManager;

        [SerializeField]
        private GameObject _uiLocker;

        public UITopBarMenu UITopBarMenu
        {
            get { return _uiTopBarMenu; }
        }

        public PhaseIndicator PhaseIndicator
        {
            get { return _phaseIndicator; }
        }

        public IntersitialsManager InstersitialsManager
        {
            get { return _interstitialManager; }
        }

        public GameObject UILocker
        {
            get { return _uiLocker; }
        }
    }
}
