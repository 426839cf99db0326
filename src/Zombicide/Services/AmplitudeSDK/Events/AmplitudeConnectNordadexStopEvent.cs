/*
 * Logs the end of a connect session with its id, path, result, last error and whether a password
 * reset was requested.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Services.AmplitudeSDK.Events
{
    public struct AmplitudeConnectNordadexStopEvent
    {
        public string SessionId;
        public string ConnectPath;
        public bool Connected;
        public string LastError;
        public bool PasswordResetRequested;

        public void LogEvent()
        {
            // Null strings are sent as empty, except the error, which falls back to the
            // not-applicable value so the property always carries a value.
            var eventProperties = new Dictionary<string, object>
            {
                { "connect_session_id", SessionId ?? string.Empty },
                { "connect_path", ConnectPath ?? string.Empty },
                { "is_connected", Connected },
                { "last_error", LastError ?? ConstantsAmplitude.NOT_APPLICABLE_VALUE },
                { "password_reset_requested", PasswordResetRequested }
            };
            AmplitudeManager.LogEvent(ConstantsAmplitude.EVENT_CONNECT_NORDADEX_STOP, eventProperties);
        }
    }
}
