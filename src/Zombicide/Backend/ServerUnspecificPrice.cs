/*
 * Defines a price record as it comes from the server before it is given a specific type. Type
 * selects one of four price kinds.
 */
using System;
using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend 
{
    public enum ServerUncastedPriceType {
        Price,
        DrawPrice,
        UpgradePrice, 
        SpeedupPrice
    }
    
    public struct ServerUnspecificPrice
    {
        /// <summary>
        /// Both ServerPrice and Price are loosely typed string-to-object maps.
        /// </summary>
        public IDictionary<string, object> ServerPrice;
        public int Duration;
        public bool IsVideoPresent;
        public IDictionary<string, object> Price;
        public ServerUncastedPriceType Type;
        /// <summary>
        /// The refillable fields add a list of needed item names and an int ready time.
        /// </summary>
        public bool IsRefillablePresent;
        public IList<string> RefillableNeededItems;
        public int RefillableReadyTime;
    }
}
