/*
 * Sets the interactable flag of a Selectable found by tutorial target ID when the action executes.
 * A missing ID, an unfound target, or a target without a Selectable logs a warning and changes
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.Tutorial
{
    /// <summary> Set interactable state of target widget. </summary>
    public sealed class UITutorialSetInteractableTargetUIAction : UIAction
    {
        /// <summary> State to set. </summary>
        public bool setInteractable;
        /// <summary> The identifier of target UI. </summary>
        [Header("Target UI")]
        public string uiTargetID;

        protected sealed override void Execution()
        {
            if (string.IsNullOrEmpty(this.uiTargetID))
            {
                Debug.LogWarning("[Tutorial] Target UI ID is not defined", this);
                return;
            }

            var target = UITutorialTarget.FindTargetUI(this.uiTargetID, true);
            if (target == null)
            {
                // Doubled braces are literal in string.Format, so an ID of shop gives "Target UI
                // {shop} is not found".
                Debug.LogWarning(string.Format("[Tutorial] Target UI {{{0}}} is not found", this.uiTargetID), this);
                return;
            }

            // Only the target's own object is searched, not its children; any Selectable type is
            // accepted.
            Selectable targetSelectable = target.GetComponent<Selectable>();
            if (null == targetSelectable)
            {
                Debug.LogWarning(string.Format("[Tutorial] Target UI {{{0}}} is not button", this.uiTargetID), this);
                return;
            }

            targetSelectable.interactable = this.setInteractable;
        }
    }
}
