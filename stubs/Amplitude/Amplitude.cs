// Stand-in for the Amplitude analytics SDK (the Amplitude class): nothing is sent anywhere;
// the user properties and the logged events are kept in memory.
using System.Collections.Generic;

public class Amplitude
{
    public static Amplitude Instance { get; } = new Amplitude();

    public Dictionary<string, object> UserProperties { get; } = new Dictionary<string, object>();

    public List<KeyValuePair<string, IDictionary<string, object>>> LoggedEvents { get; } = new List<KeyValuePair<string, IDictionary<string, object>>>();

    public void init(string apiKey) { }

    public void setUserId(string userId) { }

    public void setUserProperties(IDictionary<string, object> properties)
    {
        if (properties == null) return;
        foreach (var property in properties) UserProperties[property.Key] = property.Value;
    }

    public void logEvent(string eventName, IDictionary<string, object> eventProperties)
    {
        LoggedEvents.Add(new KeyValuePair<string, IDictionary<string, object>>(eventName, eventProperties != null ? new Dictionary<string, object>(eventProperties) : new Dictionary<string, object>()));
    }
}
