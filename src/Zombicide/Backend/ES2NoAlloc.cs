/*
 * Saves and loads dictionaries as JSON through ES2, with an optional backup file. Writing
 * serializes the data with the registry's protocol serializer and parses the text into a JToken,
 * which is saved to the backup and then to the main file. Reading tries the main file, falls back
 * to the backup, and returns null when neither gives a value.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Selrolor.Playlive.Services;
using UnityEngine;

namespace Selrolor.Zombicide.Backend
{
    // A file with a backup is written to the backup first, so that one of the two is whole whenever writing stops.
    public static class ES2NoAlloc
    {
        public static void WriteJsonWithBackup(IDictionary<string, object> data, string file, string backupFile)
        {
            JToken token = JToken.Parse(Registry.ProtocolSerializer.Serialize(data));
            if (!string.IsNullOrEmpty(backupFile))
            {
                ES2.Save(token, backupFile);
            }
            ES2.Save(token, file);
        }

        public static object ReadJsonWithBackup(string file, string backupFile)
        {
            object result;
            // A main file that is missing, fails to load or deserializes to null counts as a
            // failure, and the backup is tried next.
            if (TryReadJson(file, out result))
            {
                return result;
            }
            if (!string.IsNullOrEmpty(backupFile) && TryReadJson(backupFile, out result))
            {
                Debug.LogWarning(string.Format("[DB][Files] File {{{0}}} is missing or broken, its backup {{{1}}} is read", file, backupFile));
                return result;
            }
            return null;
        }

        public static void Delete(string path)
        {
            ES2.Delete(path);
        }

        private static bool TryReadJson(string file, out object result)
        {
            result = null;
            // An empty name or a file that ES2 reports as absent is a plain miss, and no warning
            // is logged.
            if (string.IsNullOrEmpty(file) || !ES2.Exists(file))
            {
                return false;
            }

            try
            {
                JToken token = ES2.Load<JToken>(file);
                // The token is turned back into compact JSON text, so the same protocol serializer
                // that wrote the data also decodes it.
                result = token != null ? Registry.ProtocolSerializer.Deserialize(token.ToString(Newtonsoft.Json.Formatting.None)) : null;
                return result != null;
            }
            catch (Exception e)
            {
                // The error is logged as a warning and swallowed, so that ReadJsonWithBackup can
                // go on to the backup.
                Debug.LogWarning(string.Format("[DB][Files] Reading of {{{0}}} failed with Error = {1}", file, e.Message));
                return false;
            }
        }
    }
}
