/*
 * Popup for entering an email, with a newsletter toggle. Show clears the email field and hides the
 * error text before base.Show. The toggle keeps whatever state it had.
 */
using System;
using RentaBex.Common.Plugin.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.PlayRealSDK
{
    public class UIPlayRealPopupWelcome : Popup
    {
        public UIPopupWelcome uiPopupWelcome;
        public override void Show() {
            uiPopupWelcome.Email.text = String.Empty;
            uiPopupWelcome.ErrorMessage.gameObject.SetActive(false);
            base.Show();
        }
        [Serializable]
        public class UIPopupWelcome
        {
            public InputField Email;
            public Toggle SubscribeNewsletter;

            public Text ErrorMessage;
        }
    }
}
