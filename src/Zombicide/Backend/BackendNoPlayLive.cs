/*
 * Static helpers for running the backend without the Playlive service: storage path and key
 * constants, the current UTC time, and a conversion of loosely typed serialized dictionaries into
 * string-keyed ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Selrolor.Playlive.Entities;
using Selrolor.Playlive.Services;
using Selrolor.Playlive.Logging;
using Selrolor.Playlive.Utils;
using Selrolor.Zombicide.Services.PlayliveSDK;
using UnityEngine;

namespace Selrolor.Zombicide.Backend
{
    public static class BackendNoPlaylive
    {
        public const string PROFILES_PATH = "Playlive/Profiles/";
        public const string NO_PLAYLIVE_INVENTORY_PATH = "inventory_db/";
        public const string NO_PLAYLIVE_INVENTORY_KEY_FOR_ACHIEVEMENTS = "achievements";
        public const string NO_PLAYLIVE_INVENTORY_KEY_FOR_INVENTORY = "items";


        public static NotImplementedException NotImplementedException
        {
            get
            {
                return PlayliveNoPlaylive.NotImplementedException;
            }
        }

        public static DateTime Now
        {
            get
            {
                return DateTime.UtcNow;
            }
        }

        public static IDictionary<string, object> NormalizeSerializedDictionary(IDictionary<string, object> dict)
        {
            return NormalizeSerializedDictionary((IDictionary)dict);
        }

        /// <summary>
        /// Copies recursively: every IDictionary value becomes a new Dictionary&lt;string,
        /// object&gt;. Each key is cast to string, so a non-string key throws InvalidCastException;
        /// other values, lists included, are kept as is, so dictionaries inside lists are not
        /// converted.
        /// </summary>
        private static IDictionary<string, object> NormalizeSerializedDictionary(IDictionary dict)
        {
            var result = new Dictionary<string, object>(dict.Count);
            foreach (object key in dict.Keys)
            {
                object value = dict[key];
                var dict2 = value as IDictionary;
                result[(string)key] = dict2 != null ? NormalizeSerializedDictionary(dict2) : value;
            }
            return result;
        }
    }
}
