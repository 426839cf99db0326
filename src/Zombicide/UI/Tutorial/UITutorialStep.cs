/*
 * Inspector-set data for one tutorial step, covering its identity, repetition and tracking, the
 * triggers that enable and disable it, and how it is presented. It holds no behaviour of its own;
 * the tutorial managers read its fields.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.UI.Tutorial
{
    public class UITutorialStep : MonoBehaviour
    {
        [Header("Identification")]
        [SerializeField]
        private string id;

        [SerializeField]
        private string groupId;

        public UITutorialStepRepeating repeating = UITutorialStepRepeating.IfNotFinished;
        public bool trackState = true;
        public bool trackInAnalytics = true;

        [Header("Triggers")]
        public TutorialTrigger enableTrigger = TutorialTrigger.no_trigger;
        /// <summary>
        /// Used only when enableTrigger is custom_trigger. TutorialManagerOutGame then subscribes
        /// to its changes, and a null one is skipped.
        /// </summary>
        public UITutorialCustomTrigger enableCustomTrigger;
        public TutorialTrigger disableTrigger = TutorialTrigger.no_trigger;
        /// <summary>
        /// Follows the same rule as enableCustomTrigger, but for disableTrigger.
        /// </summary>
        public UITutorialCustomTrigger disableCustomTrigger;

        [Header("Target UI")]
        public string uiTargetID;

        [Header("Layer")]
        public bool displayLockLayer = true;
        public bool layerTransparent;

        [Header("Message")]
        public bool showMessage;
        public string message;
        public string messageLocalizationId;
        public TutorialMessagePosition messagePosition = TutorialMessagePosition.bottom_left;
        public UITutorialNPC npcPrefab;

        [Header("Dialog")]
        public bool showDialog;
        public string dialogID;
        public bool disableDialogueOnDisable = true;

        [Header("Pointer")]
        public UITutorialPointer pointerPrefab;
        public bool setAutomaticly = true;
        public float angle;

        [Header("Controller")]
        public TutorialStepController stepController;

        [Header("Events")]
        public UnityEvent OnEnableTrigger;
        public UnityEvent OnDisableTrigger;
        public UnityEvent OnRepeatStep;

        public string Id
        {
            get { return this.id; }
        }

        // The steps of a group are enabled and finished together; empty for none
        public string GroupId
        {
            get { return this.groupId; }
        }
    }
}
