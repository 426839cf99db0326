/*
 * Logs a push-notification event carrying the notification's title, subtitle (under the key
 * "title_2") and message exactly as given, nulls included.
 */
using System.Collections.Generic;

namespace Selrolor.Zombicide.Services.AmplitudeSDK.Events
{
    public struct AmplitudePushNotificationEvent
    {
        public string Title;
        public string Subttitle;
        public string Message;

        public void LogEvent()
        {
            var eventProperties = new Dictionary<string, object>
            {
                { "title", Title },
                { "title_2", Subttitle },
                { "message", Message }
            };
            AmplitudeManager.LogEvent("PUSH_NOTIFICATION", eventProperties);
        }
    }
}
