using System;
using UnityEngine;

namespace Selrolor.Zombicide.Constants
{
    /// <summary>
    /// Conversions between the constants' enums and the ids the data uses for them (an optional label prefix
    /// followed by the enum value's name).
    /// </summary>
    public static class ConstantsEnums
    {
        /// <summary>
        /// The enum value named by the id without its prefix; the fallback (with an error logged) for an unknown id,
        /// the fallback alone for no id.
        /// </summary>
        public static T GetValueById<T>(string id, string prefix, T fallback) where T : struct
        {
            if (string.IsNullOrEmpty(id))
            {
                return fallback;
            }

            string name = !string.IsNullOrEmpty(prefix) && id.StartsWith(prefix, StringComparison.Ordinal) ? id.Substring(prefix.Length) : id;
            T result;
            if (!Enum.TryParse(name, false, out result) || !Enum.IsDefined(typeof(T), result))
            {
                Debug.LogError(string.Format("[Constants] {0} for {1} is not defined", typeof(T).Name, id));
                return fallback;
            }
            return result;
        }

        /// <summary>
        /// The id of an enum value: the prefix followed by the value's name.
        /// </summary>
        public static string GetId<T>(T value, string prefix) where T : struct
        {
            return (prefix ?? string.Empty) + value.ToString();
        }
    }
}
