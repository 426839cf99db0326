/*
 * Sends a Unity log entry to Amplitude as a debug event: the log type by its enum name, such as
 * "Warning", the message and stack trace with null sent as an empty string, and the IsVisible
 * flag.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Constants;
using UnityEngine;

namespace Selrolor.Zombicide.Services.AmplitudeSDK.Events
{
    public struct AmplitudeDebugEvent
    {
        public bool IsVisible;
        public string LogString;
        public string StackTrace;
        /// <summary>
        /// In a default struct this is LogType.Error, because that member has the value 0.
        /// </summary>
        public LogType Type;

        public void LogEvent()
        {
            var eventProperties = new Dictionary<string, object>
            {
                { "log_type", Type.ToString() },
                { "log_message", LogString ?? string.Empty },
                { "stack_trace", StackTrace ?? string.Empty },
                { "is_visible", IsVisible }
            };
            AmplitudeManager.LogEvent(ConstantsAmplitude.EVENT_DEBUG, eventProperties);
        }
    }
}
