/*
 * Reports the account connection flow to Amplitude. While enabled, it listens to account REST API
 * events and to the login view's static events. Starting the login flow raises a persisted session
 * counter and logs a start event. Connection, password-reset requests and errors are collected in
 * static fields; finishing the flow logs a stop event with them and then resets them. Account
 * creation logs its own event with the current signup path. Every event's session id is the
 * device's unique identifier joined with the counter.
 */
namespace Selrolor.Zombicide.Services.AmplitudeSDK.Handlers
{
    using RentaBex.Common.Plugin.Domain;
    using RentaBex.AccountManagement.Plugin.Manager;
    using UnityEngine;
    using Zombicide.Backend;
    using Zombicide.UI.PlayRealSDK;
    using Events;

    public class AmplitudeNordadexEventsHandler : AmplitudeEventHandler
    {
        /// <summary>
        /// The path restored by every reset, whether on enable or after a finished flow.
        /// </summary>
        private const string DEFAULT_SIGNUP_PATH = "organic";


        /// <summary>
        /// Per-instance counter; 0 means it has not yet been loaded from storage.
        /// </summary>
        private int sessionId;

        /// <summary>
        /// The flow state below is static, so it is shared by all instances. The handlers set it
        /// and the finish handler reads it.
        /// </summary>
        private static bool connected;

        private static bool passwordResetRequested;

        private static string CurrentSignupPath = null;

        private static string lastError;

        private string GetUniqueSessionId()
        {
            // The integer is appended as text; for example, identifier "abc" with counter 7 gives
            // "abc7".
            return SystemInfo.deviceUniqueIdentifier + sessionId;
        }


        #region UnityEvents

        private void OnEnable()
        {
            AccountManager.Instance.RestAPI.AccountCreatedEvent += OnAccountCreated;
            AccountManager.Instance.RestAPI.ErrorEvent += OnError;
            AccountManager.Instance.RestAPI.AuthenticationErrorEvent += OnError;
            AccountManager.Instance.RestAPI.AccountCreationErrorEvent += OnError;
            AccountManager.Instance.RestAPI.LostPasswordErrorEvent += OnError;
            AccountManager.Instance.RestAPI.EmailNotFoundEvent += OnEmailNotFound;
            AccountManager.Instance.RestAPI.LoginNotFoundEvent += OnLoginNotFound;
            // The login view events are static, so they must be removed in OnDisable; otherwise a
            // disabled handler would keep receiving them.
            UIPlayRealAccountManagementView.OnLoginFlowStarted += OnSessionStarted;
            UIPlayRealAccountManagementView.OnLoginFlowFinished += OnSessionFinished;
            UIPlayRealAccountManagementView.OnPasswordResetRequested += OnPasswordResetRequested;
            UIPlayRealAccountManagementView.OnConnected += OnConnected;

            // Each enable discards flow state left over from before.
            ResetSessionData();
        }

        private void OnDisable()
        {
            AccountManager.Instance.RestAPI.AccountCreatedEvent -= OnAccountCreated;
            AccountManager.Instance.RestAPI.ErrorEvent -= OnError;
            AccountManager.Instance.RestAPI.AuthenticationErrorEvent -= OnError;
            AccountManager.Instance.RestAPI.AccountCreationErrorEvent -= OnError;
            AccountManager.Instance.RestAPI.LostPasswordErrorEvent -= OnError;
            AccountManager.Instance.RestAPI.EmailNotFoundEvent -= OnEmailNotFound;
            AccountManager.Instance.RestAPI.LoginNotFoundEvent -= OnLoginNotFound;
            UIPlayRealAccountManagementView.OnLoginFlowStarted -= OnSessionStarted;
            UIPlayRealAccountManagementView.OnLoginFlowFinished -= OnSessionFinished;
            UIPlayRealAccountManagementView.OnPasswordResetRequested -= OnPasswordResetRequested;
            UIPlayRealAccountManagementView.OnConnected -= OnConnected;
        }

        #endregion


        #region Directive Methods

        /// <summary>
        /// The path holds only until the next reset, so it has to be set after enabling and before
        /// the flow starts or finishes.
        /// </summary>
        public static void SetConnectPath(string signupPath)
        {
            CurrentSignupPath = signupPath;
        }

        /// <summary>
        /// resets the members connected to session
        /// </summary>
        public static void ResetSessionData()
        {
            CurrentSignupPath = DEFAULT_SIGNUP_PATH;
            connected = false;
            passwordResetRequested = false;
            lastError = null;
        }


        private void LoadLastSessionId()
        {
            // A missing stored value gives 0.
            sessionId = (BackendHelpers.GetIntSafely(AmplitudeManager.Storage.Properties, "nordadex_session_id")) ?? 0;
        }

        #endregion


        #region PlayRealSDK Events

        private void OnAccountCreated(ApiResponseUser user)
        {
            // The email opt-in is always reported as false.
            new AmplitudeCreateNordadexAccountEvent
            {
                SessionId = GetUniqueSessionId(),
                IsEmailOptIn = false,
                ConnectPath = CurrentSignupPath,
            }.LogEvent();
        }

        private void OnSessionStarted()
        {
            // Increase session identifier
            SetSessionId();
            // The counter is raised before the start event is built, so the start event and the
            // later stop event of the same flow share one session id.
            new AmplitudeConnectNordadexStartEvent
            {
                SessionId = GetUniqueSessionId(),
                ConnectPath = CurrentSignupPath
            }.LogEvent();
        }


        private void OnSessionFinished()
        {
            // Reports whether OnConnected fired, the last error seen and whether a password reset
            // was requested during this flow.
            new AmplitudeConnectNordadexStopEvent
            {
                SessionId = GetUniqueSessionId(),
                ConnectPath = CurrentSignupPath,
                Connected = connected,
                LastError = lastError,
                PasswordResetRequested = passwordResetRequested
            }.LogEvent();
            // The reset comes after logging, so the next flow starts from the default path with
            // cleared flags.
            ResetSessionData();
        }


        private void OnConnected()
        {
            connected = true;
        }


        private void OnError(string error)
        {
            // Only the latest error is kept; a later error or not-found code overwrites an earlier
            // one.
            lastError = error;
        }

        private void OnEmailNotFound()
        {
            lastError = "email_not_found";
        }


        private void OnLoginNotFound()
        {
            lastError = "login_not_found";
        }


        private void OnPasswordResetRequested()
        {
            passwordResetRequested = true;
        }

        #endregion


        #region Utility Methods

        private void SetSessionId()
        {
            // Storage is read only while the counter is 0. If nothing is stored, the first flow
            // gets 1; a stored 5 becomes 6 and is saved back.
            if (sessionId == 0)
            {
                LoadLastSessionId();
            }

            sessionId++;
            // Saved to local storage only, not as a user property.
            AmplitudeManager.Storage.UpdateProperties(new System.Collections.Generic.Dictionary<string, object>
            {
                { "nordadex_session_id", sessionId }
            });
        }

        #endregion
    }
}
