/*
 * Availability of a purchase pack: a flag plus an integer availability duration.
 */
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Backend.Purchases
{
    public struct BackendPurchasePackStatus
    {
        public int AvailabilityDuration;
        public bool IsAvaliable;
    }
}
