using System;
using System.Collections.Generic;
using System.Text;

namespace Belvinia
{
    /// <summary>
    /// HTTP headers of a request or a response, one value per name; names are compared without case.
    /// </summary>
    public class HeaderCollection : Dictionary<string, string>
    {
        public HeaderCollection() : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        /// <summary>
        /// Takes the first value of each header of a reply (BestHTTP keeps every value of a name).
        /// </summary>
        public static HeaderCollection FromDictionary(IDictionary<string, List<string>> headers)
        {
            var result = new HeaderCollection();
            if (headers != null)
            {
                foreach (var header in headers)
                {
                    if (header.Value != null && header.Value.Count > 0)
                    {
                        result[header.Key] = header.Value[0];
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Copies the other collection's headers into this one; the other's values win.
        /// </summary>
        public void MergeWithOther(HeaderCollection other)
        {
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
                sb.AppendFormat("{0}: {1}; ", header.Key, header.Value);
            }
            return sb.ToString();
        }
    }
}
