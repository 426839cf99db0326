using System;
using System.Collections.Generic;

namespace Belvinia
{
    /// <summary>
    /// What a Get or a Count asks the server for: filters on fields, text searches, joined fields, limit, offset and order.
    /// <see cref="QueryStringFactory"/> turns it into URL parameters; the services take some filters (application, entity id)
    /// into the path instead.
    /// </summary>
    public class Criteria
    {
        #region -- CTOR

        public Criteria()
        {
            this.Filters = new FilterCollection();
            this.Searches = new SearchCollection();
            this.Joins = new JoinCollection();
        }

        #endregion

        #region -- PROPERTIES

        /// <summary>Filters by field name (filter.{field}[.{operator}][.{type}]={value}).</summary>
        public FilterCollection Filters { get; private set; }

        /// <summary>Text searched in fields (search.{field}={text}).</summary>
        public SearchCollection Searches { get; private set; }

        /// <summary>Fields of related entities to include (join.{entity}={field},{field}).</summary>
        public JoinCollection Joins { get; private set; }

        public uint? Limit { get; set; }

        public uint? Offset { get; set; }

        public Ord? OrderBy { get; set; }

        #endregion

        #region -- NESTED TYPES

        /// <summary>
        /// A condition on a field: its value, how it is compared (equality when no operator) and the type the server
        /// casts the field to before comparing.
        /// </summary>
        public class Filter
        {
            public enum Operators
            {
                equals,
                greater,
                greater_equals,
                lesser,
                lesser_equals,
                not_equals
            }

            public object Value { get; set; }

            public Operators? Operator { get; set; }

            public Type PropertyCastType { get; set; }
        }

        /// <summary>
        /// The order of the results: a field, "asc" or "desc", and the type the server casts the field to.
        /// </summary>
        public struct Ord
        {
            public string Field { get; set; }

            public string Order { get; set; }

            public Type PropertyCastType { get; set; }
        }

        public class FilterCollection : Dictionary<string, Filter>
        {
            /// <summary>
            /// Sets an equality filter on the field (replacing any filter on it).
            /// </summary>
            public FilterCollection AddSimpleValueFilter(string fieldName, object value)
            {
                this[fieldName] = new Filter { Value = value };
                return this;
            }
        }

        public class SearchCollection : Dictionary<string, string>
        {
        }

        public class JoinCollection : Dictionary<string, IEnumerable<string>>
        {
        }

        #endregion
    }
}
