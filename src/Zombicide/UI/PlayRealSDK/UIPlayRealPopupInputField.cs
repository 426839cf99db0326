/*
 * Popup with one text input and an error label. Show clears the input and hides the error before
 * the base popup opens. When the object is enabled, the input is selected and activated so typing
 * goes straight into it.
 */
using System;
using RentaBex.Common.Plugin.Events;
using RentaBex.Common.Plugin.Services;
using RentaBex.Common.Plugin.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.PlayRealSDK
{
    public class UIPlayRealPopupInputField: Popup
    {
        public UIPopupInputField uiPopupInputField;
        public override void Show()    {
            uiPopupInputField.InputField.text = string.Empty;
            uiPopupInputField.ErrorMessage.gameObject.SetActive(false);
            base.Show();
        }

        /// <summary>
        /// This runs each time the object is enabled, not only on first load, so focus is given
        /// again on every enable.
        /// </summary>
        private void OnEnable() {
            uiPopupInputField.InputField.Select();
            uiPopupInputField.InputField.ActivateInputField();
        }

        public void SelectInputFieldContent()
        {
        }

        [Serializable]
        public class UIPopupInputField
        {
            public InputField InputField;

            public Text ErrorMessage;
        }
    }
}
