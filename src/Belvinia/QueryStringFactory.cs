/*
 * Turns a Criteria object, or a plain dictionary of values, into the text of a URL query string
 * such as "filter.level.ge.Integer=3&limit=10". Each private helper appends one group of
 * "name=value&" pairs to a shared StringBuilder, and both Generate methods remove the single
 * trailing "&" at the end. Values pass through _typeToQueryStringValue, which escapes strings and
 * dates, writes booleans in lower case and joins lists with commas. _operatorToQueryString and
 * _typeToQueryString supply the short suffixes placed after a filter or order field name. The
 * class holds no state, so one instance can serve any number of calls.
 */
namespace Belvinia
{
	using System;
	using System.Linq;
	using System.Text;
	using System.Collections;
	using System.Collections.Generic;


	public class QueryStringFactory
	{


		#region -- CTOR

		public QueryStringFactory() { }

		#endregion

		#region -- METHODS

		/// <summary>
		/// Parts are appended in a fixed order: filters, searches, joins, limit, offset, order,
		/// then custom parameters. For example, a filter on "score" with operator greater, cast
		/// type int and value 5, plus Limit 10, yields "filter.score.g.Integer=5&amp;limit=10".
		/// </summary>
		public string Generate(Criteria query, ICollection<string> ignoredFilterFields = null, IEnumerable<string> customParameters = null)
		{
			StringBuilder sb = new StringBuilder();
			_generateAndAppendFromFilters(query.Filters, ignoredFilterFields, sb);
			_generateAndAppendFromSearches(query.Searches, sb);
			_generateAndAppendFromJoins(query.Joins, sb);

			_generateAndAppendFromSimpleParameter<uint>("limit", query.Limit, sb);
			_generateAndAppendFromSimpleParameter<uint>("offset", query.Offset, sb);

			_generateAndAppendFromOrderBy(query, sb);

			// Custom parameters are appended as given, without escaping, so each one must already
			// be a complete "name=value" pair.
			if (customParameters != null)
			{
				foreach (string customParameter in customParameters) 
				{
					sb.AppendFormat("{0}&", customParameter);
				}
			}

			// Every helper ends its pair with "&", so removing the last character leaves no
			// trailing separator; an empty builder stays empty.
			if (sb.Length > 0) sb.Remove(sb.Length - 1, 1);

			return sb.ToString();
		}



        public string Generate(Dictionary<string, object> query)
        {
            StringBuilder sb = new StringBuilder();

            foreach (var i in query)
            {

                string parameter = _typeToQueryStringValue(i.Value);

                // Only an empty string converts to null, so such entries are left out entirely; a
                // null value is still sent, as "None".
                if (parameter == null)
                    continue;

                _generateAndAppendFromSimpleParameter(i.Key, parameter, sb);
            }


            if (sb.Length > 0) sb.Remove(sb.Length - 1, 1);

            return sb.ToString();
        }

		#endregion


		#region CUSTOM METHODS

		/// <summary>
		/// Used for limit and offset: a missing value adds nothing at all.
		/// </summary>
		private static void _generateAndAppendFromSimpleParameter<TModifier>(string modifierName, TModifier? parameter, StringBuilder sb) where TModifier : struct
		{
			if (parameter.HasValue) sb.AppendFormat("{0}={1}&", modifierName, parameter.Value);
		}

		private static void _generateAndAppendFromSimpleParameter(string modifierName, string parameter, StringBuilder sb)
		{
			if (parameter != null) sb.AppendFormat("{0}={1}&", modifierName, parameter);
		}

		private static void _generateAndAppendFromOrderBy(Criteria query, StringBuilder sb)
		{
			if (query.OrderBy.HasValue)
			{
				Criteria.Ord ord = query.OrderBy.Value;

				sb.AppendFormat("order.{0}", ord.Field);
				if (ord.PropertyCastType != null)
				{
					string type = _typeToQueryString(ord.PropertyCastType);
					if (type != null) sb.AppendFormat(".{0}", type);
				}

				// The optional cast type sits between the field and the value, as in
				// "order.created.DateTime=" followed by the Order value.
				sb.AppendFormat("={0}&", ord.Order);
			}
		}

		private static string _urlEncodeParameter(string value)
		{
			return Uri.EscapeDataString(value);
		}

		private static void _generateAndAppendFromFilters(Criteria.FilterCollection filters, ICollection<string> ignoredFilterFields, StringBuilder sb)
		{
			foreach (var filter in filters)
			{
				// Keys are looked up in the caller's collection, and a match leaves no trace of
				// that filter in the output.
				if (ignoredFilterFields != null && ignoredFilterFields.Contains(filter.Key))
					continue;

				Criteria.Filter crit = filter.Value;

				object value = crit.Value;
				value = _typeToQueryStringValue(value);

				sb.AppendFormat("filter.{0}", filter.Key);
				if (crit.Operator.HasValue)
				{
					string _operator = _operatorToQueryString(crit.Operator.Value);
					if (_operator != null) sb.AppendFormat(".{0}", _operator);
				}
				if (crit.PropertyCastType != null)
				{
					string type = _typeToQueryString(crit.PropertyCastType);
					if (type != null) sb.AppendFormat(".{0}", type);
				}
				
				// Only an empty string value arrives here as null, and it is written as
				// "filter.x=" with nothing after it; a null value has already become "None".
				if (value != null)
				{
					sb.AppendFormat("={0}&", value);
				}
				else
				{
					sb.Append("=&");
				}
			}
		}

		private static void _generateAndAppendFromJoins(Criteria.JoinCollection joins, StringBuilder sb)
		{
			foreach (var join in joins)
			{
				sb.AppendFormat("join.{0}=", join.Key);
				foreach (string tag in join.Value)
				{
					sb.Append(tag);
					sb.Append(",");
				}
				// Drops the comma after the last tag before closing the pair, so tags a and b give
				// "join.key=a,b&".
				sb.Remove(sb.Length - 1, 1);
				sb.Append("&");
			}
		}

		/// <summary>
		/// Converts a value to a type allowed in a url string.
		/// </summary>
		/// <param name="value">The value of the parameter.</param>
		/// <returns>A serialized value of the parameter, or null for an empty string.</returns>
		private static string _typeToQueryStringValue(object value)
		{
			//represents no filter value
			if (value == null) return "None";

			// Strings are tested before IEnumerable because a string is itself enumerable and
			// would otherwise be split into its characters.
			string valueStr = value as string;
			if (valueStr != null)
			{
				if (string.Empty == valueStr) return null;
				return _urlEncodeParameter(valueStr);
			}

			DateTime? valueDate = value as DateTime?;
			// The round-trip "o" format keeps full precision and any offset, and escaping turns
			// its colons into %3A.
			if (valueDate != null)
				return _urlEncodeParameter(((DateTime)valueDate).ToString("o"));

			bool? valueBool = value as bool?;
			if (valueBool != null)
				return ((bool)valueBool) ? "true" : "false";

			IEnumerable valueList = value as IEnumerable;
			if (valueList != null)
			{
				var items = new List<string>();
				foreach (var item in valueList)
				{
					// Each item is converted recursively, so [1, "a b"] becomes "1,a%20b"; an
					// empty-string item converts to null, which string.Join writes as nothing.
					items.Add(_typeToQueryStringValue(item));
				}
				return string.Join(",", items.ToArray());
			}

			return value.ToString();
		}

		private static void _generateAndAppendFromSearches(Criteria.SearchCollection searches, StringBuilder sb)
		{
			foreach (var search in searches)
			{
				string text = search.Value;

				// Null or empty search texts are left out instead of being sent as an empty value.
				if (!string.IsNullOrEmpty(text))
				{
					text = _urlEncodeParameter(text);
					sb.AppendFormat("search.{0}={1}&", search.Key, text);
				}
			}
		}

		private static string _operatorToQueryString(Criteria.Filter.Operators theOperator)
		{
			switch (theOperator)
			{
				case Criteria.Filter.Operators.equals:
					return "e";
				case Criteria.Filter.Operators.greater:
					return "g";
				case Criteria.Filter.Operators.greater_equals:
					return "ge";
				case Criteria.Filter.Operators.lesser:
					return "l";
				case Criteria.Filter.Operators.lesser_equals:
					return "le";
				case Criteria.Filter.Operators.not_equals:
					return "ne";
				// An operator with no short code returns null, and the caller then writes the
				// filter without an operator suffix.
				default:
					return null;
			}
		}

		private static string _typeToQueryString(Type type)
		{
			if (type == typeof(int))
				return "Integer";

			if (type == typeof(float))
				return "Float";

			if (type == typeof(DateTime))
				return "DateTime";

			if (typeof(bool) == type)
				return "Boolean";

			// Matched by simple type name, so any type called UUID gets the "UUID" suffix.
			if ("UUID" == type.Name) //No UUID type defined on client side
				return type.Name;

			// Every other type returns null, and the caller omits the cast suffix.
			return null;
		}
		#endregion
	}

}
