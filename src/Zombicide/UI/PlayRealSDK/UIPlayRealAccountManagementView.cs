using System;
using UnityEngine;

namespace Selrolor.Zombicide.UI.PlayRealSDK
{
    /// <summary>
    /// View of the PlayReal account login flow: its popups and the flow's events. The account service itself
    /// is not available in this build, so the flow only shows and hides its popups and reports its start and end.
    /// </summary>
    public class UIPlayRealAccountManagementView : MonoBehaviour
    {
        public static event Action OnLoginFlowStarted;
        public static event Action OnLoginFlowFinished;
        public static event Action OnPasswordResetRequested;
        public static event Action OnConnected;

        public Popups ui = new Popups();

        /// <summary>
        /// Starts the login flow: asks whether the player has an account
        /// </summary>
        public void LoginFlow_Beging()
        {
            this.ui.ConnectRewardsPopup.Hide();
            this.ui.DoYouHaveAnAccountPopup.Show();

            if (UIPlayRealAccountManagementView.OnLoginFlowStarted != null)
            {
                UIPlayRealAccountManagementView.OnLoginFlowStarted();
            }
        }

        /// <summary>
        /// Ends the login flow: hides its popups
        /// </summary>
        public void LoginFlow_End()
        {
            this.ui.DoYouHaveAnAccountPopup.Hide();
            this.ui.ConnectRewardsPopup.Hide();

            if (UIPlayRealAccountManagementView.OnLoginFlowFinished != null)
            {
                UIPlayRealAccountManagementView.OnLoginFlowFinished();
            }
        }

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
