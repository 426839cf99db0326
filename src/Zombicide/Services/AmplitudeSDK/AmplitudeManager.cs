using System.Collections.Generic;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Services.AmplitudeSDK
{
    /// <summary>
    /// Sends the analytics events and user properties to Amplitude; events logged before the loading allows them wait in a queue
    /// </summary>
    public static class AmplitudeManager
    {
        private static readonly Dictionary<string, object> header = new Dictionary<string, object>();

        private static readonly List<KeyValuePair<string, IDictionary<string, object>>> pendingEvents = new List<KeyValuePair<string, IDictionary<string, object>>>();

        private static bool isLogEventsAllowed;

        /// <summary>
        /// Gets the storage of the analytics counters (games played, sessions...), kept between runs
        /// </summary>
        public static IBackendOfflineStorage Storage { get; private set; }

        /// <summary>
        /// Gets the properties added to every event
        /// </summary>
        public static IDictionary<string, object> Header
        {
            get { return header; }
        }

        /// <summary>
        /// Initializes the manager with the storage of its counters
        /// </summary>
        public static void Initialize(IBackendOfflineStorage storage)
        {
            Storage = storage;
            Amplitude.Instance.init(ConstantsAmplitude.API_KEY);
        }

        /// <summary>
        /// Sends the queued events and lets the next ones go at once
        /// </summary>
        public static void AllowLogEvents()
        {
            isLogEventsAllowed = true;
            KeyValuePair<string, IDictionary<string, object>>[] events = pendingEvents.ToArray();
            pendingEvents.Clear();
            foreach (KeyValuePair<string, IDictionary<string, object>> pendingEvent in events)
            {
                Amplitude.Instance.logEvent(pendingEvent.Key, pendingEvent.Value);
            }
        }

        /// <summary>
        /// Forgets the storage, the header and the queued events; events wait again until allowed
        /// </summary>
        public static void Dispose()
        {
            Storage = null;
            isLogEventsAllowed = false;
            header.Clear();
            pendingEvents.Clear();
        }

        /// <summary>
        /// Logs an event with its properties and the header
        /// </summary>
        public static void LogEvent(string eventName, IDictionary<string, object> eventProperties)
        {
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
                pendingEvents.Add(new KeyValuePair<string, IDictionary<string, object>>(eventName, properties));
            }
        }

        /// <summary>
        /// Sets the id of the user
        /// </summary>
        public static void SetUserId(string userId)
        {
            Amplitude.Instance.setUserId(userId);
        }

        /// <summary>
        /// Sets properties of the user
        /// </summary>
        public static void SetUserProperties(IDictionary<string, object> properties)
        {
            Amplitude.Instance.setUserProperties(properties);
        }
    }
}
