/*
 * Static gateway to the Amplitude SDK. Initialize keeps the offline storage and starts the SDK.
 * LogEvent merges the shared header with the event's properties, then sends the event or queues it
 * until AllowLogEvents, which flushes the queue in order. Dispose resets storage, header, queue
 * and the allow flag, so events logged afterwards are queued again.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Services.AmplitudeSDK
{
    public static class AmplitudeManager
    {
        private static readonly Dictionary<string, object> header = new Dictionary<string, object>();

        private static readonly List<KeyValuePair<string, IDictionary<string, object>>> pendingEvents = new List<KeyValuePair<string, IDictionary<string, object>>>();

        private static bool isLogEventsAllowed;

        // Analytics counters (games played, sessions...), kept between runs
        public static IBackendOfflineStorage Storage { get; private set; }

        public static IDictionary<string, object> Header
        {
            get { return header; }
        }

        public static void Initialize(IBackendOfflineStorage storage)
        {
            Storage = storage;
            Amplitude.Instance.init(ConstantsAmplitude.API_KEY);
        }

        public static void AllowLogEvents()
        {
            isLogEventsAllowed = true;
            // Copies the queue before clearing it, so the flush walks a snapshot and sends events
            // in the order they were logged.
            KeyValuePair<string, IDictionary<string, object>>[] events = pendingEvents.ToArray();
            pendingEvents.Clear();
            foreach (KeyValuePair<string, IDictionary<string, object>> pendingEvent in events)
            {
                Amplitude.Instance.logEvent(pendingEvent.Key, pendingEvent.Value);
            }
        }

        public static void Dispose()
        {
            Storage = null;
            isLogEventsAllowed = false;
            header.Clear();
            pendingEvents.Clear();
        }

        public static void LogEvent(string eventName, IDictionary<string, object> eventProperties)
        {
            // Each event gets a fresh copy of the header, and event properties override header
            // keys of the same name, e.g. header platform a and event platform b send b.
            Dictionary<string, object> properties = new Dictionary<string, object>(header);
            if (eventProperties != null)
            {
                foreach (KeyValuePair<string, object> property in eventProperties)
                {
                    properties[property.Key] = property.Value;
                }
            }

            if (isLogEventsAllowed)
            {
                Amplitude.Instance.logEvent(eventName, properties);
            }
            else
            {
                // Properties are merged at log time, so header changes made before allowing do not
                // reach queued events.
                pendingEvents.Add(new KeyValuePair<string, IDictionary<string, object>>(eventName, properties));
            }
        }

        public static void SetUserId(string userId)
        {
            Amplitude.Instance.setUserId(userId);
        }

        public static void SetUserProperties(IDictionary<string, object> properties)
        {
            Amplitude.Instance.setUserProperties(properties);
        }
    }
}
