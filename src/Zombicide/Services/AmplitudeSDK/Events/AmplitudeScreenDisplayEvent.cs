/*
 * Logs a screen-display event for the screen being left, not the one being entered: the event name
 * is PreviousScreenId, together with the running screen count and the time spent on it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.Zombicide.Services.AmplitudeSDK.Events
{
    public struct AmplitudeScreenDisplayEvent
    {
        public string CurrentScreenId;
        public string PreviousScreenId;
        public int ScreenCount;
        public int ScreenVisitingDuration;

        public void LogEvent()
        {
            // No event is sent when there is no previous screen, such as the very first screen,
            // whose previous id is "not_applicable".
            if (!string.IsNullOrEmpty(PreviousScreenId) && PreviousScreenId != "not_applicable")
            {
                // Clamps keep the screen count at 0 or above and the duration at -1 or above; for
                // example, a count of -3 is sent as 0.
                var eventProperties = new Dictionary<string, object>
                {
                    { "name", PreviousScreenId },
                    { "screen_count", Mathf.Max(ScreenCount, 0) },
                    { "time_screen_sec", Mathf.Max(ScreenVisitingDuration, -1) }
                };
                AmplitudeManager.LogEvent("SCREEN_DISPLAY", eventProperties);
            }
        }
    }
}
