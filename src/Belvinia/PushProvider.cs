namespace Belvinia
{
    /// <summary>
    /// Push notification services a device can be registered with (see <see cref="PushHelpers"/>).
    /// </summary>
    public enum PushProvider
    {
        /// <summary>Apple Push Notification Service.</summary>
        APNS,
        /// <summary>Amazon Device Messaging.</summary>
        ADM,
        /// <summary>Google Cloud Messaging.</summary>
        GCM
    }
}
