using System;
using System.Collections.Generic;

namespace Belvinia.Entities
{
    /// <summary>
    /// Makes entities of type T from the JSON text of a reply.
    /// </summary>
    public static class EntityFactory<T> where T : DictionaryBasedEntity, new()
    {
        /// <summary>
        /// The entity of a JSON object; with <paramref name="fromArray"/>, the first entity of a JSON array (null when the
        /// array is empty).
        /// </summary>
        /// <exception cref="ProtocolBrokenException">The text is not JSON of that shape.</exception>
        public static T Create(string json, bool fromArray = false)
        {
            object parsed = _parse(json);
            if (!fromArray)
            {
                return _fromObject(parsed);
            }
            var list = parsed as List<object>;
            if (list == null)
            {
                throw new ProtocolBrokenException("A JSON array was expected", json);
            }
            return list.Count == 0 ? null : _fromObject(list[0]);
        }

        /// <summary>
        /// The entities of a JSON array.
        /// </summary>
        /// <exception cref="ProtocolBrokenException">The text is not a JSON array of objects.</exception>
        public static T[] CreateArray(string json)
        {
            var list = _parse(json) as List<object>;
            if (list == null)
            {
                throw new ProtocolBrokenException("A JSON array was expected", json);
            }
            return list.ConvertAll(_fromObject).ToArray();
        }

        /// <summary>
        /// Like <see cref="Create"/>, but an empty entity when there is none, and null (with the error notified) when the
        /// text cannot be read.
        /// </summary>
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
