/*
 * Logs a shop-stop event closing a shop session. A null session id is sent as an empty string, and
 * the purchase flag is passed through. ShopVisitingDuration is sent as "time_delta_startstop_sec"
 * and ShopActiveDuration as "time_active_sec", both as computed by the caller.
 */
using System.Collections.Generic;

namespace Selrolor.Zombicide.Services.AmplitudeSDK.Events
{
    public struct AmplitudeShopStopEvent
    {
        public string ShopSessionId;
        public bool IsPurchased;
        public int ShopVisitingDuration;
        public int ShopActiveDuration;

        public void LogEvent()
        {
            var eventProperties = new Dictionary<string, object>
            {
                { "shop_session_id", ShopSessionId ?? string.Empty },
                { "did_purchase", IsPurchased },
                { "time_delta_startstop_sec", ShopVisitingDuration },
                { "time_active_sec", ShopActiveDuration }
            };
            AmplitudeManager.LogEvent("SHOP_STOP", eventProperties);
        }
    }
}
