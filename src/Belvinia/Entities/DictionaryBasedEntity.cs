using System;
using System.Collections;
using System.Collections.Generic;

namespace Belvinia.Entities
{
    /// <summary>
    /// Base of the entities. The fields live in a dictionary as JSON gives them (see <see cref="JSONConverter.ToObject"/>);
    /// the typed properties of the subclasses read and write that dictionary, so fields the class does not know survive a
    /// round trip.
    /// </summary>
    [Serializable]
    public class DictionaryBasedEntity
    {
        #region fields

        protected Dictionary<string, object> dataRepresentation = new Dictionary<string, object>();

        /// <summary>The field that <see cref="ID"/> reads.</summary>
        protected string defaultIdFieldName = "id";

        #endregion

        #region properties

        /// <summary>
        /// The fields of the entity (the same dictionary, not a copy).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public Dictionary<string, object> Data
        {
            get { return this.dataRepresentation; }
            set { this.dataRepresentation = value ?? new Dictionary<string, object>(); }
        }

        /// <summary>
        /// The identifier of the entity (the "id" field, or the field the subclass names).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string ID
        {
            get { return this.getValueOrDefault<string>(this.defaultIdFieldName); }
        }

        #endregion

        #region methods

        /// <summary>
        /// The fields as plain values (entities become dictionaries), for sending.
        /// </summary>
        /// <param name="skipNulls">If true, leaves null fields out.</param>
        public virtual Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            var dict = new Dictionary<string, object>();
            foreach (var field in this.dataRepresentation)
            {
                this.AddValueToDictionary(field.Key, field.Value, skipNulls, ref dict);
            }
            return dict;
        }

        public string ToJSONSkipNulls()
        {
            return JSONConverter.ToJSON(this.ToDictionary(true));
        }

        /// <summary>
        /// The fields whose values differ in the other entity (with the other's values), or null when they are the same.
        /// </summary>
        public Dictionary<string, object> GetDifferences(DictionaryBasedEntity other)
        {
            var mine = this.ToDictionary(true);
            var theirs = other != null ? other.ToDictionary(true) : new Dictionary<string, object>();
            var differences = new Dictionary<string, object>();
            var keys = new HashSet<string>(mine.Keys);
            keys.UnionWith(theirs.Keys);
            foreach (var key in keys)
            {
                object a, b;
                mine.TryGetValue(key, out a);
                theirs.TryGetValue(key, out b);
                if (JSONConverter.ToJSON(a) != JSONConverter.ToJSON(b))
                {
                    differences[key] = b;
                }
            }
            return differences.Count == 0 ? null : differences;
        }

        /// <summary>
        /// The field converted to T (numbers, dates from strings, collections, entities); default(T) when it is missing,
        /// null or not convertible.
        /// </summary>
        protected T getValueOrDefault<T>(string key)
        {
            object value;
            if (!this.dataRepresentation.TryGetValue(key, out value) || value == null)
            {
                return default(T);
            }
            if (value is T)
            {
                return (T)value;
            }
            try
            {
                return (T)JSONConverter.ConvertValue(value, typeof(T));
            }
            catch (Exception e)
            {
                Log.Debug("Field {0} ({1}) is not a {2}: {3}", key, value, typeof(T).Name, e.Message);
                return default(T);
            }
        }

        protected void setValue(string key, object value)
        {
            this.dataRepresentation[key] = value;
        }

        /// <summary>
        /// The field as a dictionary: the stored dictionary itself when it is one (changes go into the entity), otherwise a
        /// copy of a stored map or entity; null when missing or not a map.
        /// </summary>
        protected Dictionary<string, object> getAsDict(string key)
        {
            object value;
            if (!this.dataRepresentation.TryGetValue(key, out value) || value == null)
            {
                return null;
            }
            var dict = value as Dictionary<string, object>;
            if (dict != null)
            {
                return dict;
            }
            var entity = value as DictionaryBasedEntity;
            if (entity != null)
            {
                return entity.Data;
            }
            var map = value as IDictionary;
            if (map == null)
            {
                return null;
            }
            dict = new Dictionary<string, object>();
            foreach (DictionaryEntry entry in map)
            {
                dict[entry.Key.ToString()] = entry.Value;
            }
            return dict;
        }

        /// <summary>
        /// The field, a list of objects, as entities of type T (null when missing).
        /// </summary>
        protected List<T> convertToList<T>(string key) where T : DictionaryBasedEntity, new()
        {
            return this.convertToList<T>(key, (item) =>
            {
                var dict = item as Dictionary<string, object>;
                return dict != null ? new T { Data = dict } : null;
            });
        }

        /// <summary>
        /// The field, a list, with each element converted (elements already of type T are kept; null results dropped).
        /// </summary>
        protected List<T> convertToList<T>(string key, Func<object, T> converter) where T : class
        {
            object value;
            if (!this.dataRepresentation.TryGetValue(key, out value) || !(value is IEnumerable) || value is string)
            {
                return null;
            }
            var result = new List<T>();
            foreach (var item in (IEnumerable)value)
            {
                T element = item as T ?? converter(item);
                if (element != null)
                {
                    result.Add(element);
                }
            }
            return result;
        }

        /// <summary>
        /// The objects of a list (dictionaries) as entities of type T.
        /// </summary>
        protected List<T> convertListElements<T>(List<object> list) where T : DictionaryBasedEntity, new()
        {
            var result = new List<T>();
            foreach (var item in list)
            {
                T element = item as T;
                var dict = item as Dictionary<string, object>;
                if (element == null && dict != null)
                {
                    element = new T { Data = dict };
                }
                if (element != null)
                {
                    result.Add(element);
                }
            }
            return result;
        }

        /// <summary>
        /// Puts a value into a dictionary being built by ToDictionary: entities (also inside lists) as their dictionaries;
        /// a null value is left out when skipNulls is set.
        /// </summary>
        protected void AddValueToDictionary(string key, object value, bool skipNulls, ref Dictionary<string, object> dictionary)
        {
            if (value == null && skipNulls)
            {
                return;
            }
            dictionary[key] = _toPlainValue(value, skipNulls);
        }

        private static object _toPlainValue(object value, bool skipNulls)
        {
            var entity = value as DictionaryBasedEntity;
            if (entity != null)
            {
                return entity.ToDictionary(skipNulls);
            }
            if (value == null || value is string || value is IDictionary || !(value is IEnumerable))
            {
                return value;
            }
            var list = new List<object>();
            foreach (var item in (IEnumerable)value)
            {
                list.Add(_toPlainValue(item, skipNulls));
            }
            return list;
        }

        #endregion
    }
}
