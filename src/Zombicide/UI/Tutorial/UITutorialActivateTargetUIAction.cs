/*
 * Tutorial step that activates or deactivates the single UI target with the given ID. It logs a
 * warning when the ID is empty or no target is found.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI.Tutorial
{
    public sealed class UITutorialActivateTargetUIAction : UIAction
    {
        #region Variables

        [Header("Target UI")]
        public string uiTargetID;

        public bool activate = true;

        #endregion

        #region Public methods

        protected sealed override void Execution()
        {
			if (string.IsNullOrEmpty(uiTargetID)) {
				Debug.LogWarning("[Tutorial] Target UI ID is not defined", this);
				return;
			}

			// Inactive targets are always searched, so a hidden target can be shown again.
			var targetUI = UITutorialTarget.FindTargetUI(uiTargetID, true);
			if (targetUI == null) {
				Debug.LogWarning($"[Tutorial] Target UI {{{uiTargetID}}} is not found", this);
				return;
			}

			targetUI.gameObject.SetActive(activate);
        }

        #endregion
    }
}
