/*
 * Price that also carries a base speedup price and speedup factors, outside its own entries.
 */
namespace Selrolor.Playlive.Entities
{
    public class UpgradePrice : Price
    {
        #region Properties

        public Price BaseSpeedupPrice { get; set; }

        public SpeedupFactors Factors { get; set; }

        #endregion
    }
}
