/*
 * Ends the login flow on the account-management view when executed. If the view reference is
 * missing, it logs a warning naming the field and does nothing.
 */
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.UI.PlayRealSDK
{
    public class UIPlayRealEndLoginAction : UIAction
    {
        /// <summary>
        /// Can be set in the inspector and is also a Zenject injection target.
        /// </summary>
        [SerializeField]
        [Inject]
        private UIPlayRealAccountManagementView uiAccountManagementView;

        protected override void Execution() {
            if (uiAccountManagementView == null) {
                Debug.LogWarning(Warning.GetMissingReferenceMsg(nameof(uiAccountManagementView)), this);
            }

            if (uiAccountManagementView == null) {
                return;
            }

            uiAccountManagementView.LoginFlow_End();
        }
    }
}
