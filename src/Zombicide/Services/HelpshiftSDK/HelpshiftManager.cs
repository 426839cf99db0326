/*
 * Opens the Helpshift support conversation or FAQ screen and sets up the SDK on first use. Because
 * the SDK handle and the flag are static, one setup serves every instance of this component.
 * Showing a conversation also logs an analytics event that reports a successful display.
 */
using UnityEngine;
using Selrolor.Zombicide.Services.AmplitudeSDK.Events;

namespace Selrolor.Zombicide.Services.HelpshiftSDK
{
    public class HelpshiftManager : MonoBehaviour
    {
        #region Fields

        private static Helpshift.HelpshiftSdk support;
        private static bool isInitialized = false;

        #endregion

        #region Public API

        public void ShowConversation()
        {
            if (!isInitialized)
                Initialize();

            support.showConversation();

            new AmplitudeCustomerSupportDisplayedEvent()
            {
                ErrorMessage = null,
                IsError = false
            }.LogEvent();
        }
        public void ShowFAQs()
        {
            if (!isInitialized)
                Initialize();

            support.showFAQs();
        }

        #endregion

        #region Private API

        /// <summary>
        /// Gets the SDK singleton, installs it, registers its delegates and asks for the unread
        /// message count. The flag is set only after all four steps, so any later call returns
        /// early.
        /// </summary>
        private void Initialize()
        {
            if (isInitialized)
                return;

            Debug.Log("[Helpshift] Initializing with Configuration = DEFAULT", this);

            support = Helpshift.HelpshiftSdk.getInstance();
            support.install();
            support.registerDelegates();
            support.requestUnreadMessagesCount(true);
            isInitialized = true;
        }

        #endregion
    }
}
