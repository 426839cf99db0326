/*
 * Each instance stands for one screen, named by its serialized id. Static state holds the current
 * screen, when it was entered, the seconds paused while it was current, and an ordered list of
 * visible screen handlers. One frame after being enabled, a handler joins the list. If it is last
 * in the list and not already current, it logs the display of the previous screen with its
 * pause-free duration, becomes current and raises ScreenEnabled. On disable, a handler leaves the
 * list and the handler then last in the list repeats its show step, so returning to an earlier
 * screen makes it current again.
 */
namespace Selrolor.Zombicide.Services.AmplitudeSDK.Handlers
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using UnityEngine;

    using Events;


    public class AmplitudeScreenDisplayEventHandler : AmplitudeEventHandler
    {
        /// <summary>
        /// Seconds paused while the current screen was current; reset to 0 whenever the current
        /// screen changes.
        /// </summary>
        private static int currentScreenPauseSeconds;

        /// <summary>
        /// Counts screen changes for the life of the process and is never lowered; sent as the
        /// screen count.
        /// </summary>
        private static int allVisitedScreens = 0;

        private static readonly HashSet<string> allUniqueVisitedScreens = new HashSet<string>();

        /// <summary>
        /// Starts as "not_applicable", so the first transition logs nothing and reports a duration
        /// of -1.
        /// </summary>
        private static string currentScreenId = "not_applicable";

        private static DateTime currentScreenVisitTime;

        /// <summary>
        /// Ordered by registration; the last element is treated as the topmost visible screen.
        /// </summary>
        private static readonly List<AmplitudeScreenDisplayEventHandler> visibleScreens = new List<AmplitudeScreenDisplayEventHandler>();


        private bool isPaused;

        private DateTime pauseBeginTime;


        [SerializeField]
        private string screenId;


        private void OnApplicationPause(bool pauseStatus)
        {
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
                // Only a handler whose id matches the current screen adds its pause; for example,
                // a 30 s pause on the current screen shortens that screen's reported time by 30 s.
                if (string.Equals(screenId, currentScreenId))
                {
                    currentScreenPauseSeconds += (int)Math.Round((currentTime - pauseBeginTime).TotalSeconds);
                }
                pauseBeginTime = default(DateTime);
            }
        }


        private void OnEnable()
        {
            StartCoroutine(OnShowCoroutine());
        }

        private void OnDisable()
        {
            // ScreenDisabled is raised only for a handler that had registered. A handler disabled
            // before its delayed show step ran was never added, so it raises nothing.
            int index = visibleScreens.IndexOf(this);
            if (index != -1)
            {
                visibleScreens.RemoveAt(index);
                NotifyScreenDisabled(screenId);
            }

            // The coroutine is started on the remaining last screen's own object, so it runs even
            // though this object is being disabled.
            AmplitudeScreenDisplayEventHandler screen = visibleScreens.Count != 0 ? visibleScreens[visibleScreens.Count - 1] : null;
            if (screen != null)
            {
                screen.StartCoroutine(screen.OnReturnCoroutine());
            }
        }


        private IEnumerator OnReturnCoroutine()
        {
            // Together with the frame waited in OnShowCoroutine, the returning screen re-checks
            // two frames after the disable.
            yield return null;
            yield return OnShowCoroutine();
        }


        /// <summary>
        /// Registers this screen as visible and logs the display event
        /// </summary>
        private IEnumerator OnShowCoroutine()
        {
            yield return null;

            int index = visibleScreens.IndexOf(this);
            // Duplicates are never added; a returning screen keeps its original position in the
            // list.
            if (index == -1)
            {
                visibleScreens.Add(this);
            }

            // Showing the screen that is already current logs nothing and raises no events.
            if (string.Equals(screenId, currentScreenId))
            {
                yield break;
            }

            // Only the last screen in the list logs; a screen registered lower down stays silent
            // until the screens above it are disabled.
            if (visibleScreens.Count == 0 || !string.Equals(screenId, visibleScreens[visibleScreens.Count - 1].screenId))
            {
                yield break;
            }

            // Since the id starts as "not_applicable" rather than empty, the first transition
            // raises ScreenDisabled with that value.
            if (!string.IsNullOrEmpty(currentScreenId))
            {
                NotifyScreenDisabled(currentScreenId);
            }

            allVisitedScreens++;
            allUniqueVisitedScreens.Add(screenId);
            {
                DateTime time = DateTime.UtcNow;
                // Elapsed time minus pause time, floored at 0; for example, 100 s on the screen
                // with 30 s paused gives 70. With no previous screen, -1 is used.
                int duration = !string.Equals(currentScreenId, "not_applicable") ? Mathf.Max((int)Math.Round((time - currentScreenVisitTime).TotalSeconds) - currentScreenPauseSeconds, 0) : -1;
                new AmplitudeScreenDisplayEvent
                {
                    CurrentScreenId = screenId,
                    PreviousScreenId = currentScreenId,
                    ScreenVisitingDuration = duration,
                    ScreenCount = allVisitedScreens
                }.LogEvent();

                // Updated only after logging, so the event carries the previous screen's values.
                currentScreenId = screenId;
                currentScreenPauseSeconds = 0;
                currentScreenVisitTime = time;
            }

            NotifyScreenEnabled(screenId);
        }


        #region Static Methods

        /// <summary>
        /// Static events raised with a screen id whenever a screen becomes or stops being current.
        /// </summary>
        public static event Action<string> ScreenEnabled;

        public static event Action<string> ScreenDisabled;

        private static void NotifyScreenEnabled(string screenId)
        {
            if (ScreenEnabled != null)
            {
                ScreenEnabled(screenId);
            }
        }

        private static void NotifyScreenDisabled(string screenId)
        {
            if (ScreenDisabled != null)
            {
                ScreenDisabled(screenId);
            }
        }

        #endregion
    }
}
