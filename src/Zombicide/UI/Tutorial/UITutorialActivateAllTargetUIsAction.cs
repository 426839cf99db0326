/*
 * Tutorial step that activates or deactivates the GameObject of every UI target with the given ID.
 * It can include inactive targets, which is needed when re-activating hidden ones.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI.Tutorial
{
    public sealed class UITutorialActivateAllTargetUIsAction : UIAction
    {
        #region Variables

        [Header("Target UI")]
        public string uiTargetID;

        public bool activate = true;
        public bool includingInactive = true;

        #endregion

        #region Public methods

        protected sealed override void Execution()
        {
			// An empty ID only logs a warning and changes nothing.
			if (string.IsNullOrEmpty(uiTargetID)) {
				Debug.LogWarning("[Tutorial] Target UI ID is not defined", this);
				return;
			}

			var targetUIs = UITutorialTarget.FindAllTargetUIs(uiTargetID, includingInactive);
			foreach(var targetUI in targetUIs)
			{
				targetUI.gameObject.SetActive(activate);
			}
        }

        #endregion
    }
}
