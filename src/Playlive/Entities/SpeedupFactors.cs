/*
 * Reads the three speedup factors from a deserialized dictionary. A factor that is missing or null
 * becomes 0 rather than an error, so a dictionary with none of the keys gives three zero factors.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Selrolor.Playlive.Entities
{
    // Speedup price of a running upgrade: base speedup price × floor(A × t^B + C), t its remaining seconds.
    public class SpeedupFactors
    {
        #region Constants

        public const string FIELD_NAME_FOR_FACTOR_A = "factor_a";
        public const string FIELD_NAME_FOR_FACTOR_B = "factor_b";
        public const string FIELD_NAME_FOR_FACTOR_C = "factor_c";

        #endregion

        #region Properties

        public double FactorA { get; set; }

        public double FactorB { get; set; }

        public double FactorC { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Null gives null. Only a value that cannot be converted makes this throw.
        /// </summary>
        public static SpeedupFactors FromDictionary(IDictionary<string, object> dictionary)
        {
            if (dictionary == null)
            {
                return null;
            }

            return new SpeedupFactors
            {
                FactorA = GetFactor(dictionary, FIELD_NAME_FOR_FACTOR_A),
                FactorB = GetFactor(dictionary, FIELD_NAME_FOR_FACTOR_B),
                FactorC = GetFactor(dictionary, FIELD_NAME_FOR_FACTOR_C)
            };
        }

        private static double GetFactor(IDictionary<string, object> dictionary, string key)
        {
            object value;
            // The invariant culture makes text such as 1.5 parse with a dot on any device.
            // Non-numeric text throws FormatException.
            return dictionary.TryGetValue(key, out value) && value != null ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : 0d;
        }

        #endregion
    }
}
