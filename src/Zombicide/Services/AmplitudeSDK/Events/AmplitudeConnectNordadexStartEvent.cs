/*
 * Logs the start of a Nordadex connection to Amplitude through AmplitudeManager, with the connect
 * session id and connect path; a null field is sent as an empty string, not left out.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Services.AmplitudeSDK.Events
{
    public struct AmplitudeConnectNordadexStartEvent
    {
        public string SessionId;
        public string ConnectPath;

        public void LogEvent()
        {
            var eventProperties = new Dictionary<string, object>
            {
                { "connect_session_id", SessionId ?? string.Empty },
                { "connect_path", ConnectPath ?? string.Empty }
            };
            AmplitudeManager.LogEvent(ConstantsAmplitude.EVENT_CONNECT_NORDADEX_START, eventProperties);
        }
    }
}
