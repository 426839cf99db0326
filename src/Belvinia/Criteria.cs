/*
 * Holds the query options for list requests: filters, text searches, joins, paging and ordering. A
 * new instance has empty collections and null paging and ordering.
 */
using System;
using System.Collections.Generic;

namespace Belvinia
{
    // QueryStringFactory turns it into URL parameters; the services put some filters (application, entity id) into the path.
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

        // filter.{field}[.{operator}][.{type}]={value}
        public FilterCollection Filters { get; private set; }

        // search.{field}={text}
        public SearchCollection Searches { get; private set; }

        // join.{entity}={field},{field}
        public JoinCollection Joins { get; private set; }

        /// <summary>
        /// Limit, Offset and OrderBy are nullable, so "not set" can be told apart from zero.
        /// </summary>
        public uint? Limit { get; set; }

        public uint? Offset { get; set; }

        public Ord? OrderBy { get; set; }

        #endregion

        #region -- NESTED TYPES

        // No operator means equality; PropertyCastType is the type the server casts the field to before comparing.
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

        public struct Ord
        {
            public string Field { get; set; }

            public string Order { get; set; }

            public Type PropertyCastType { get; set; }
        }

        public class FilterCollection : Dictionary<string, Filter>
        {
            public FilterCollection AddSimpleValueFilter(string fieldName, object value)
            {
                // The indexer replaces any earlier filter on the same field, so there is at most
                // one filter per field. Returning the collection allows chained calls.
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
