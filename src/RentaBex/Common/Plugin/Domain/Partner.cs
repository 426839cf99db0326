/*
 * Serializable partner id and user id that it turns into a Hashtable with two fixed keys, so
 * callers can pass them on as a dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Selrolor.Playlive.Entities;
using UnityEngine;

namespace RentaBex.Common.Plugin.Domain
{
    [Serializable]
    public class Partner
    {
        public int partner_id = 0;
        public string partner_user_id = null;

        public Partner()
        {
        }

        public IDictionary ToDictionary()
        {
            // Both pairs are always present, with the defaults 0 and null when unset.
            return new Hashtable
            {
                { "partner_id", partner_id },
                { "partner_user_id" , partner_user_id },
            };
        }
    }
}
