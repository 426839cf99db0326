/*
 * Shared id parsing and formatting for the constants classes: an id is an optional prefix followed
 * by an enum member name.
 */
using System;
using UnityEngine;

namespace Selrolor.Zombicide.Constants
{
    public static class ConstantsEnums
    {
        public static T GetValueById<T>(string id, string prefix, T fallback) where T : struct
        {
            if (string.IsNullOrEmpty(id))
            {
                return fallback;
            }

            // The prefix is optional: with prefix "bu_", both "bu_farm" and "farm" become "farm".
            string name = !string.IsNullOrEmpty(prefix) && id.StartsWith(prefix, StringComparison.Ordinal) ? id.Substring(prefix.Length) : id;
            T result;
            // Matching is case-sensitive and IsDefined rejects numbers that name no member; such
            // failures log an error and return fallback, while empty ids return it without
            // logging.
            if (!Enum.TryParse(name, false, out result) || !Enum.IsDefined(typeof(T), result))
            {
                Debug.LogError(string.Format("[Constants] {0} for {1} is not defined", typeof(T).Name, id));
                return fallback;
            }
            return result;
        }

        public static string GetId<T>(T value, string prefix) where T : struct
        {
            return (prefix ?? string.Empty) + value.ToString();
        }
    }
}
