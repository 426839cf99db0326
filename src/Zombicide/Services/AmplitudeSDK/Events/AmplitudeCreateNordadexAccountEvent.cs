/*
 * Logs the creation of a Nordadex account through AmplitudeManager, with the connect session id,
 * the e-mail opt-in flag and the connect path; null strings are sent as empty strings, and a
 * default struct sends false for the opt-in.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Services.AmplitudeSDK.Events
{
    public struct AmplitudeCreateNordadexAccountEvent
    {
        public string SessionId;
        public bool IsEmailOptIn;
        public string ConnectPath;

        public void LogEvent()
        {
            var eventProperties = new Dictionary<string, object>
            {
                { "connect_session_id", SessionId ?? string.Empty },
                { "is_email_opt_in", IsEmailOptIn },
                { "connect_path", ConnectPath ?? string.Empty }
            };
            AmplitudeManager.LogEvent(ConstantsAmplitude.EVENT_CREATE_NORDADEX_ACCOUNT, eventProperties);
        }
    }
}
