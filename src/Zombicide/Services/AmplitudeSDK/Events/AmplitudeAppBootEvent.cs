/*
 * Logs the app boot event with how the app was launched, whether a push notification was received
 * and how long it was paused.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Services.AmplitudeSDK.Events
{
    public struct AmplitudeAppBootEvent
    {
        public bool IsResumed;
        public int PauseDuration;
        public bool IsPusNotificationRecived;
        public bool IsRestarted;

        public void LogEvent()
        {
            // Resume wins over restart, and neither gives cold start; the pause length is sent
            // only for resumes, otherwise 0.
            string launchMethod = IsResumed ? "resume" : IsRestarted ? "restart" : "cold_start";

            var eventProperties = new Dictionary<string, object>
            {
                { "launch_method", launchMethod },
                { "from_push_notification", IsPusNotificationRecived },
                { "time_paused_sec", IsResumed ? PauseDuration : 0 }
            };
            AmplitudeManager.LogEvent(ConstantsAmplitude.EVENT_APP_BOOT, eventProperties);
        }
    }
}
