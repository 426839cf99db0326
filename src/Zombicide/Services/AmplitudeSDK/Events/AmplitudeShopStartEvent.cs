/*
 * Logs a shop-start event with the shop session id, entry point and item id; any null is sent as
 * an empty string, so every key always carries a string value.
 */
using System.Collections.Generic;

namespace Selrolor.Zombicide.Services.AmplitudeSDK.Events
{
    public struct AmplitudeShopStartEvent
    {
        public string ShopSessionId;
        public string EntryPointId;
        public string ItemId;

        public void LogEvent()
        {
            var eventProperties = new Dictionary<string, object>
            {
                { "shop_session_id", ShopSessionId ?? string.Empty },
                { "entry_point", EntryPointId ?? string.Empty },
                { "item_id", ItemId ?? string.Empty }
            };
            AmplitudeManager.LogEvent("SHOP_START", eventProperties);
        }
    }
}
