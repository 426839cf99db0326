/*
 * Serializable holder for a single key string that it turns into a Hashtable, so callers can pass
 * it on as a plain dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Selrolor.Playlive.Entities;
using UnityEngine;

namespace RentaBex.Common.Plugin.Domain
{
    [Serializable]
    public class GameData
    {
        public const string FILED_NAME_FOR_PLAYLIVE_KEY = "playlive_key";
        public string playlive_key = null;

        public GameData()
        {
        }

        public IDictionary ToDictionary()
        {
            // The entry is added even when the key is null, so the table always holds exactly one
            // pair.
            return new Hashtable
            {
                { FILED_NAME_FOR_PLAYLIVE_KEY, playlive_key },
              };
        }
    }
}
