/*
 * Holds HTTP headers with one value per name. Names are compared ordinally and without regard to
 * case, so "Content-Type" and "content-type" are the same entry. Building from a multi-value
 * dictionary and merging both follow that rule.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Belvinia
{
    public class HeaderCollection : Dictionary<string, string>
    {
        public HeaderCollection() : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        // BestHTTP keeps every value of a name; the first one is taken.
        public static HeaderCollection FromDictionary(IDictionary<string, List<string>> headers)
        {
            var result = new HeaderCollection();
            if (headers != null)
            {
                foreach (var header in headers)
                {
                    // A name with a null or empty value list is left out, and a null dictionary
                    // gives an empty collection.
                    if (header.Value != null && header.Value.Count > 0)
                    {
                        result[header.Key] = header.Value[0];
                    }
                }
            }
            return result;
        }

        public void MergeWithOther(HeaderCollection other)
        {
            // Values from other overwrite entries here with the same name, regardless of case.
            foreach (var header in other)
            {
                this[header.Key] = header.Value;
            }
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            foreach (var header in this)
            {
                // Every entry ends with "; ", e.g. one Accept header with value json prints as
                // "Accept: json; ".
                sb.AppendFormat("{0}: {1}; ", header.Key, header.Value);
            }
            return sb.ToString();
        }
    }
}
