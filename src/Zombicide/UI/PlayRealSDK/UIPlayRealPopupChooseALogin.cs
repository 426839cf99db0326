/*
 * Popup for choosing a login with a name and a password. Show resets the popup to a blank starting
 * state and then opens it through the base popup.
 */
using System;
using RentaBex.Common.Plugin.Events;
using RentaBex.Common.Plugin.Services;
using RentaBex.Common.Plugin.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.PlayRealSDK
{
    public class UIPlayRealPopupChooseALogin: Popup
    {
        public UIPopupChooseALogin uiPopupChooseALogin;

        /// <summary>
        /// Both input fields are cleared and the found image is shown before base.Show, so every
        /// opening starts blank whatever a previous attempt left.
        /// </summary>
        public override void Show()    {
            uiPopupChooseALogin.Login.text = String.Empty;
            uiPopupChooseALogin.Password.text = String.Empty;
            uiPopupChooseALogin.LoginNotFound.gameObject.SetActive(false);
            uiPopupChooseALogin.LoginFound.gameObject.SetActive(true);
            base.Show();
        }
        
        /// <summary>
        /// Groups the widget references for the inspector. ErrorMessage is not touched by Show.
        /// </summary>
        [Serializable]
        public class UIPopupChooseALogin
        {
            public InputField Login;
            public InputField Password;

            public Image LoginNotFound;
            public Image LoginFound;
            public Text ErrorMessage;
        }
    }
}
