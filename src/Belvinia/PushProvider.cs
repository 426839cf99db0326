/*
 * Enumerates the push notification providers the code distinguishes between.
 */
namespace Belvinia
{
    public enum PushProvider
    {
        APNS,
        ADM,
        GCM
    }
}
