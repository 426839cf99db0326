using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.Tutorial
{
    /// <summary> Use this script to trigger tutorial step when the tutorial target UI is clicked. </summary>
    public class UITutorialCustomTriggerTargetUIClicked : UITutorialCustomTrigger
    {
        /// <summary> Target ID to track. </summary>
        [SerializeField]
        private string targetUIId = default;

        /// <summary> Transform of clicked object. </summary>
        private Transform targetUI = default;

        /// <summary> Tutorial target button is clicked. </summary>
        private Button targetButton = default;

        private void Awake()
        {
            // The target is looked up only once. If it is absent at Awake, or has no Button, the
            // trigger never fires.
            this.targetUI = UITutorialTarget.FindTargetUI(this.targetUIId, false);
            if (this.targetUI == null) return;

            // Also searches the target itself, and only the first active Button found is wired.
            this.targetButton = this.targetUI.GetComponentInChildren<Button>();
            if (this.targetButton == null) return;

            this.targetButton.onClick.AddListener(this.OnTargetButtonClicked);
        }

        private void OnDestroy()
        {
            // targetButton is non-null only when the listener was added, so exactly that listener
            // is removed.
            if (this.targetButton != null)
            {
                this.targetButton.onClick.RemoveListener(this.OnTargetButtonClicked);
            }
        }

        private void OnTargetButtonClicked()
        {
            this.IsTriggered = true;
        }
    }
}
