namespace Selrolor.Playlive.Entities
{
    /// <summary>
    /// The price of an upgrade {label: quantity, ...}, with how long it runs and what speeding it up costs.
    /// Read from {"price": {...}, "duration": seconds, "speedup_price": {...}, "speedup_factors": {...}}.
    /// </summary>
    public class UpgradePrice : Price
    {
        #region Properties

        /// <summary>
        /// Base price of speeding the upgrade up.
        /// </summary>
        public Price BaseSpeedupPrice { get; set; }

        /// <summary>
        /// How the speedup price grows with the remaining time.
        /// </summary>
        public SpeedupFactors Factors { get; set; }

        #endregion
    }
}
