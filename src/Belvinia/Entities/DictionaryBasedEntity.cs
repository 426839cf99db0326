/*
 * Base of entities held as a string-keyed dictionary. Typed properties go through
 * getValueOrDefault and setValue. ToDictionary turns nested entities and lists into plain
 * dictionaries and lists for JSON. GetDifferences compares two entities value by value through
 * their JSON text. The convert helpers wrap dictionary items of a list as typed entities that
 * share those dictionaries.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Belvinia.Entities
{
    // The typed properties read and write the JSON dictionary, so fields a class does not know survive a round trip.
    [Serializable]
    public class DictionaryBasedEntity
    {
        #region fields

        /// <summary>
        /// Values may be plain values, dictionaries, nested entities or lists.
        /// </summary>
        protected Dictionary<string, object> dataRepresentation = new Dictionary<string, object>();

        /// <summary>
        /// Subclasses can change this key to make ID read another field.
        /// </summary>
        protected string defaultIdFieldName = "id";

        #endregion

        #region properties

        [Newtonsoft.Json.JsonIgnore]
        public Dictionary<string, object> Data
        {
            get { return this.dataRepresentation; }
            // Assigning null installs an empty dictionary, so the getters never find a null store.
            set { this.dataRepresentation = value ?? new Dictionary<string, object>(); }
        }

        [Newtonsoft.Json.JsonIgnore]
        public string ID
        {
            get { return this.getValueOrDefault<string>(this.defaultIdFieldName); }
        }

        #endregion

        #region methods

        public virtual Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            // Only the top-level keys are copied into a new dictionary; nested entities and lists
            // are converted, but a stored dictionary is passed through as the same object.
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

        public Dictionary<string, object> GetDifferences(DictionaryBasedEntity other)
        {
            // Both sides drop their nulls, so a key that is null on one side and missing on the
            // other counts as equal.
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
                // For example, this entity {gold:100} against {gold:120, level:2} gives {gold:120,
                // level:2}. A key present only here is returned with a null value. No differences
                // returns null, not an empty dictionary.
                if (JSONConverter.ToJSON(a) != JSONConverter.ToJSON(b))
                {
                    differences[key] = b;
                }
            }
            return differences.Count == 0 ? null : differences;
        }

        protected T getValueOrDefault<T>(string key)
        {
            object value;
            // A missing key or a null value gives default(T), for example 0 for an int.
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
                // Any other type goes through JSONConverter.ConvertValue; a failed conversion is
                // logged and gives default(T) instead of throwing.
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

        // The stored dictionary itself when it is one: changes go into the entity.
        protected Dictionary<string, object> getAsDict(string key)
        {
            object value;
            if (!this.dataRepresentation.TryGetValue(key, out value) || value == null)
            {
                return null;
            }
            // A stored dictionary, or a nested entity's Data, is returned by reference, so edits
            // reach this entity. Any other IDictionary is copied with its keys turned into
            // strings, so edits to that copy are not stored.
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

        protected List<T> convertToList<T>(string key) where T : DictionaryBasedEntity, new()
        {
            // Each dictionary item is wrapped in a new T that shares that dictionary; items that
            // are not dictionaries are dropped.
            return this.convertToList<T>(key, (item) =>
            {
                var dict = item as Dictionary<string, object>;
                return dict != null ? new T { Data = dict } : null;
            });
        }

        protected List<T> convertToList<T>(string key, Func<object, T> converter) where T : class
        {
            object value;
            // Strings are excluded because they are enumerable. A missing or non-list value gives
            // null, whereas an empty list gives an empty result.
            if (!this.dataRepresentation.TryGetValue(key, out value) || !(value is IEnumerable) || value is string)
            {
                return null;
            }
            var result = new List<T>();
            foreach (var item in (IEnumerable)value)
            {
                // Items that are already T are kept as they are, and null results of the converter
                // are skipped; the returned list is new, so adding to it does not change the
                // stored list.
                T element = item as T ?? converter(item);
                if (element != null)
                {
                    result.Add(element);
                }
            }
            return result;
        }

        protected List<T> convertListElements<T>(List<object> list) where T : DictionaryBasedEntity, new()
        {
            var result = new List<T>();
            foreach (var item in list)
            {
                T element = item as T;
                var dict = item as Dictionary<string, object>;
                // Dictionary items are wrapped in new entities sharing the dictionary; items of
                // any other type are left out.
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

        protected void AddValueToDictionary(string key, object value, bool skipNulls, ref Dictionary<string, object> dictionary)
        {
            // Only null values are skipped; null items inside lists are still kept.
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
            // Strings and dictionaries are returned unchanged, so entities nested inside a stored
            // dictionary are not converted; other enumerables become lists, so an array [entity,
            // 3] becomes [dictionary, 3].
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
