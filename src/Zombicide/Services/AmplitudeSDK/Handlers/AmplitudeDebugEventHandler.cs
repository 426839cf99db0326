/*
 * Forwards every Unity log message whose type is not a plain Log (warnings, errors, asserts,
 * exceptions) to Amplitude as a debug event. Messages that contain any entry of the skip list are
 * dropped. The handler hooks the global log callback in Awake and unhooks it in OnDestroy, so it
 * only reports while its object exists.
 */
namespace Selrolor.Zombicide.Services.AmplitudeSDK.Handlers
{
    using UnityEngine;
    using Events;

    [ScriptExecutionOrder(-20000)]
    public class AmplitudeDebugEventHandler : AmplitudeEventHandler
    {
        /// <summary>
        /// Entries are matched as substrings, ignoring case, anywhere in the message; for example,
        /// any message containing "App - " is dropped.
        /// </summary>
        private static readonly string[] SKIPPED_LOGS = new string[] {
            "C# init",
            "C# sendEvent",
            "C# setUserId",
            "C# setUserProperties",
            "C# setOptOut",
            "C# logRevenue",
            "C# trackSessionEvents",
            "C# clearUserProperties",
            "C# unsetUserProperty",
            "C# setOnceUserProperty",
            "C# setUserProperty",
            "C# addUserProperty",
            "C# appendUserProperty",
            "App - ",
            "The Playlist",
            "Project GPM data does not exist. Creating new object.",
            "object is not initialized or notifications was disabled by user",
            "Assertion failed on expression: 'Thread::CurrentThreadIsMainThread()'",
            "DontDestroyOnLoad only work for root GameObjects or components on root GameObjects",
        };


        #region UnityEvents

        private void Awake()
        {
            Application.logMessageReceived += OnLogMessageReceived;
        }
        
        private void OnDestroy()
        {
            Application.logMessageReceived -= OnLogMessageReceived;
        }

        #endregion


        #region Event Handlers

        /// <summary>
        /// Sends an Amplitude event if necessary in order to record this log message
        /// </summary>
        /// <param name="logString">The logged message.</param>
        /// <param name="stackTrace">The registered stack trace of the logged message.</param>
        /// <param name="type">The type of the logged message.</param>
        private void OnLogMessageReceived(string logString, string stackTrace, LogType type)
        {
            // Plain informational logs are never forwarded.
            if (type == LogType.Log)
            {
                return;
            }

            // A null message bypasses the filter and is still sent, with a null text.
            if (logString != null)
            {
                // The loop order does not affect the outcome, because the first match returns.
                for (int i = SKIPPED_LOGS.Length - 1; i >= 0; i--)
                {
                    string skippedString = SKIPPED_LOGS[i];
                    if (string.Equals(logString, skippedString))
                    {
                        return;
                    }

                    // The substring test also drops longer messages, such as one that begins with
                    // "C# sendEvent" and adds details.
                    if (logString.IndexOf(skippedString, System.StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        return;
                    }
                }
            }

            // The event is marked as not visible and carries the stack trace and log type
            // unchanged.
            new AmplitudeDebugEvent
            {
                IsVisible = false,
                LogString = logString,
                StackTrace = stackTrace,
                Type = type,
            }.LogEvent();
        }
        #endregion
    }
}
