/*
 * Pairs an item label with a quantity, read from a deserialized dictionary and written back under
 * the same two keys. A label is required and the quantity defaults to 0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Selrolor.Playlive.Entities
{
    public class AddedValue : IDictConvertable
    {
        #region Constants

        public const string FIELD_NAME_FOR_ITEM_LABEL = "item_label";
        public const string FIELD_NAME_FOR_QUANTITY = "quantity";

        #endregion

        #region Properties

        public string ItemLabel { get; set; }

        public uint Quantity { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Null gives null. A missing or empty label throws FormatException, and a missing or null
        /// quantity becomes 0. Convert.ToUInt32 throws OverflowException for negative values or
        /// values above uint.MaxValue, and FormatException for non-numeric text.
        /// </summary>
        public static AddedValue FromDictionary(IDictionary<string, object> dictionary)
        {
            if (dictionary == null)
            {
                return null;
            }

            object label, quantity;
            dictionary.TryGetValue(FIELD_NAME_FOR_ITEM_LABEL, out label);
            dictionary.TryGetValue(FIELD_NAME_FOR_QUANTITY, out quantity);
            if (string.IsNullOrEmpty(label as string))
            {
                throw new FormatException(string.Format("Added value has no '{0}'.", FIELD_NAME_FOR_ITEM_LABEL));
            }

            return new AddedValue
            {
                ItemLabel = (string)label,
                Quantity = quantity != null ? Convert.ToUInt32(quantity, CultureInfo.InvariantCulture) : 0
            };
        }

        /// <summary>
        /// A null list gives null and a null entry gives a null element. The first malformed entry
        /// throws and no list is returned.
        /// </summary>
        public static List<AddedValue> FromListOfDictionaries(IList<IDictionary<string, object>> list)
        {
            if (list == null)
            {
                return null;
            }

            var result = new List<AddedValue>(list.Count);
            foreach (IDictionary<string, object> dictionary in list)
            {
                result.Add(FromDictionary(dictionary));
            }
            return result;
        }

        #endregion

        #region IDictConvertable

        public IDictionary<string, object> ToDictionary()
        {
            // The quantity is widened to long in the output.
            return new Dictionary<string, object>
            {
                { FIELD_NAME_FOR_ITEM_LABEL, this.ItemLabel },
                { FIELD_NAME_FOR_QUANTITY, (long)this.Quantity }
            };
        }

        #endregion

        public override string ToString()
        {
            // Label sword with quantity 3 gives {sword x3}.
            return string.Format("{{{0} x{1}}}", this.ItemLabel, this.Quantity);
        }
    }
}
