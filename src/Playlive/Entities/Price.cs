/*
 * Maps cost keys to unsigned amounts. FromDictionary converts each deserialized value to uint, and
 * the generic Fill lets subclasses get instances of their own type filled the same way.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Selrolor.Playlive.Entities
{
    public class Price : Dictionary<string, uint>
    {
        #region Constructors

        public Price()
        {
        }

        #endregion

        #region Methods

        public static Price FromDictionary(IDictionary<string, object> dictionary)
        {
            return dictionary != null ? Fill(new Price(), dictionary) : null;
        }

        /// <summary>
        /// Each value goes through Convert.ToUInt32. A null value becomes 0, negative or too-large
        /// values throw OverflowException, and non-numeric text throws FormatException.
        /// </summary>
        protected static T Fill<T>(T price, IDictionary<string, object> dictionary) where T : Price
        {
            foreach (KeyValuePair<string, object> kv in dictionary)
            {
                price[kv.Key] = Convert.ToUInt32(kv.Value, CultureInfo.InvariantCulture);
            }
            return price;
        }

        #endregion
    }
}
