using Selrolor.Zombicide.Backend.Types;
using System;

namespace Selrolor.Zombicide.Backend.Inventories.Refilling
{
    /// <summary>
    /// Value type, so copies are independent. A default instance has IsActive false, a null
    /// ProducedLabel and DateTime.MinValue.
    /// </summary>
    public struct BackendRefillStatus
    {
        /// <summary>
        /// Refilling job is active
        /// </summary>
        public bool IsActive;
        /// <summary>
        /// Last refill time
        /// </summary>
        public DateTime LastRefillTime;
        /// <summary>
        /// Produced item label in inventory (product)
        /// </summary>
        public string ProducedLabel;
        /// <summary>
        /// Number of items to produce (<see cref="BackendRefillConfiguration.RefillType"/> == <see cref="BackendRefillType.Producer"/>)
        /// </summary>
        public int ProducedCount;
    }
}
