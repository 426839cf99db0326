using System;
using System.Collections.Generic;
using System.Globalization;

namespace Selrolor.Playlive.Entities
{
    /// <summary>
    /// The price of an upgrade {label: quantity, ...}, with how long it runs and what speeding it up costs.
    /// Read from {"price": {...}, "duration": seconds, "speedup_price": {...}, "speedup_factors": {...}}.
    /// </summary>
    public class UpgradePrice : Price
    {
        #region Constants

        public const string FIELD_NAME_FOR_PRICE = "price";
        public const string FIELD_NAME_FOR_DURATION = "duration";
        public const string FIELD_NAME_FOR_SPEEDUP_PRICE = "speedup_price";
        public const string FIELD_NAME_FOR_SPEEDUP_FACTORS = "speedup_factors";

        #endregion

        #region Properties

        /// <summary>
        /// How long the upgrade runs (seconds).
        /// </summary>
        public int Duration { get; set; }

        /// <summary>
        /// Base price of speeding the upgrade up.
        /// </summary>
        public Price BaseSpeedupPrice { get; set; }

        /// <summary>
        /// How the speedup price grows with the remaining time.
        /// </summary>
        public SpeedupFactors Factors { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Reads an upgrade price; null for null.
        /// </summary>
        public static new UpgradePrice FromDictionary(IDictionary<string, object> dictionary)
        {
            if (dictionary == null)
            {
                return null;
            }

            object price, duration, speedupPrice, speedupFactors;
            dictionary.TryGetValue(FIELD_NAME_FOR_PRICE, out price);
            dictionary.TryGetValue(FIELD_NAME_FOR_DURATION, out duration);
            dictionary.TryGetValue(FIELD_NAME_FOR_SPEEDUP_PRICE, out speedupPrice);
            dictionary.TryGetValue(FIELD_NAME_FOR_SPEEDUP_FACTORS, out speedupFactors);

            UpgradePrice result = price is IDictionary<string, object> ? Fill(new UpgradePrice(), (IDictionary<string, object>)price) : new UpgradePrice();
            result.Duration = duration != null ? Convert.ToInt32(duration, CultureInfo.InvariantCulture) : 0;
            result.BaseSpeedupPrice = Price.FromDictionary(speedupPrice as IDictionary<string, object>);
            result.Factors = SpeedupFactors.FromDictionary(speedupFactors as IDictionary<string, object>);
            return result;
        }

        #endregion
    }
}
