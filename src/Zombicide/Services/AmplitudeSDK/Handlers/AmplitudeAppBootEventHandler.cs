/*
 * Measures how long the application stays paused and, on resume, logs an app-boot event flagged as
 * resumed with the pause length in whole seconds. The paused flag and start time are per instance
 * and are cleared after each resume.
 */
namespace Selrolor.Zombicide.Services.AmplitudeSDK.Handlers
{
    using System;

    using UnityEngine;

    using Events;

    public class AmplitudeAppBootEventHandler : AmplitudeEventHandler
    {
        private bool isPaused;

        private DateTime pauseBeginTime;


        #region UnityEvents

        private void OnApplicationPause(bool pauseStatus)
        {
            // Repeated notifications with the same status are ignored, so a second pause signal
            // cannot overwrite the recorded start time.
            if (pauseStatus == isPaused)
            {
                return;
            }

            DateTime currentTime = DateTime.UtcNow;
            isPaused = pauseStatus;

            if (isPaused)
            {
                pauseBeginTime = currentTime;
            }
            else
            {
                // Rounded to the nearest second; for example, a pause of 12.6 s is reported as 13.
                int pauseDuration = (int)Math.Round((currentTime - pauseBeginTime).TotalSeconds);
                new AmplitudeAppBootEvent
                {
                    IsResumed = true,
                    PauseDuration = pauseDuration,
                }.LogEvent();
                pauseBeginTime = default(DateTime);
            }
        }
        #endregion
    }
}
