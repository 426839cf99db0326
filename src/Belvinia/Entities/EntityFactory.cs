/*
 * Turns reply text into entities of type T. _parse reads the text with JSONConverter into plain
 * dictionaries and lists, and turns any parser error into ProtocolBrokenException. _fromObject
 * wraps a dictionary in a new T by assigning it to Data. The public methods take a single object,
 * the first element of an array, or every element. CreateOrDefault passes any failure to an error
 * callback and returns null.
 */
using System;
using System.Collections.Generic;

namespace Belvinia.Entities
{
    public static class EntityFactory<T> where T : DictionaryBasedEntity, new()
    {
        public static T Create(string json, bool fromArray = false)
        {
            object parsed = _parse(json);
            if (!fromArray)
            {
                return _fromObject(parsed);
            }
            // A non-empty array made only of numbers comes back as double[], not List<object>, so
            // it also takes this branch.
            var list = parsed as List<object>;
            if (list == null)
            {
                throw new ProtocolBrokenException("A JSON array was expected", json);
            }
            // An empty array gives null, which CreateOrDefault replaces with an empty new T.
            // Elements after the first are ignored.
            return list.Count == 0 ? null : _fromObject(list[0]);
        }

        public static T[] CreateArray(string json)
        {
            var list = _parse(json) as List<object>;
            if (list == null)
            {
                throw new ProtocolBrokenException("A JSON array was expected", json);
            }
            return list.ConvertAll(_fromObject).ToArray();
        }

        public static T CreateOrDefault(string json, bool fromArray, Action<Exception> errorCallback)
        {
            try
            {
                return Create(json, fromArray) ?? new T();
            }
            catch (Exception e)
            {
                CallbackTools.NotifyError(e, errorCallback);
                return null;
            }
        }

        private static object _parse(string json)
        {
            try
            {
                return JSONConverter.ToObject(json);
            }
            catch (Exception e)
            {
                throw new ProtocolBrokenException("The reply is not JSON", e.Message);
            }
        }

        private static T _fromObject(object parsed)
        {
            var dict = parsed as Dictionary<string, object>;
            if (dict == null)
            {
                throw new ProtocolBrokenException("A JSON object was expected", typeof(T).Name);
            }
            return new T { Data = dict };
        }
    }
}
