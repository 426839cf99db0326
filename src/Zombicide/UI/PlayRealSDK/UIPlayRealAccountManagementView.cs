/*
 * Drives a two-popup login flow and reports it through static events. LoginFlow_Beging swaps the
 * rewards popup for the account question and raises OnLoginFlowStarted. LoginFlow_End hides both
 * popups and raises OnLoginFlowFinished. Each popup wraps a scene root set in the inspector.
 */
using System;
using UnityEngine;

namespace Selrolor.Zombicide.UI.PlayRealSDK
{
    // The account service is not available in this build: the flow only shows and hides its popups and reports its start and end.
    public class UIPlayRealAccountManagementView : MonoBehaviour
    {
        /// <summary>
        /// These events are static, so subscribers hear from every view instance, and a subscriber
        /// that is destroyed stays referenced until it unsubscribes.
        /// </summary>
        public static event Action OnLoginFlowStarted;
        public static event Action OnLoginFlowFinished;
        public static event Action OnPasswordResetRequested;
        public static event Action OnConnected;

        public Popups ui = new Popups();

        public void LoginFlow_Beging()
        {
            this.ui.ConnectRewardsPopup.Hide();
            this.ui.DoYouHaveAnAccountPopup.Show();

            if (UIPlayRealAccountManagementView.OnLoginFlowStarted != null)
            {
                UIPlayRealAccountManagementView.OnLoginFlowStarted();
            }
        }

        public void LoginFlow_End()
        {
            this.ui.DoYouHaveAnAccountPopup.Hide();
            this.ui.ConnectRewardsPopup.Hide();

            if (UIPlayRealAccountManagementView.OnLoginFlowFinished != null)
            {
                UIPlayRealAccountManagementView.OnLoginFlowFinished();
            }
        }

        /// <summary>
        /// Hides only the rewards popup; no event is raised and the flow does not end.
        /// </summary>
        public void LoginFlow_HideRewardsPopup()
        {
            this.ui.ConnectRewardsPopup.Hide();
        }

        [Serializable]
        public class Popups
        {
            public Popup ConnectRewardsPopup = new Popup();
            public Popup DoYouHaveAnAccountPopup = new Popup();
        }

        [Serializable]
        public class Popup
        {
            /// <summary>
            /// When this is left unset, Show and Hide do nothing instead of throwing.
            /// </summary>
            [SerializeField]
            private GameObject root;

            public void Show()
            {
                if (this.root != null)
                {
                    this.root.SetActive(true);
                }
            }

            public void Hide()
            {
                if (this.root != null)
                {
                    this.root.SetActive(false);
                }
            }
        }
    }
}
