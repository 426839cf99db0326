/*
 * Asset, created from the Zombicide asset menu, that pairs a multi-line info message with the
 * triggers that show and hide it and a display-only-once flag; all values are set in the inspector
 * and read through properties.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Tutorial
{
    [CreateAssetMenu(menuName = "Zombicide/TutorialTriggerMessage")]
    public class TutorialTriggerMessage : ScriptableObject
    {
        [TextArea, SerializeField]
        private string _infoMessage;

        [SerializeField]
        private TutorialTrigger _showInfoTrigger;

        [SerializeField]
        private TutorialTrigger _hideInfoTrigger;

        [SerializeField]
        private bool _displayOnlyOnce;

        public string InfoMessage { get { return _infoMessage; } }
        public TutorialTrigger ShowInfoTrigger { get { return _showInfoTrigger; } }
        public TutorialTrigger HideInfoTrigger { get { return _hideInfoTrigger; } }
        public bool IsDisplayOnlyOnce { get { return _displayOnlyOnce; } }
    }
}
