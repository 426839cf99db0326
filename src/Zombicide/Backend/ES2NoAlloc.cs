using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Selrolor.Playlive.Services;
using UnityEngine;

namespace Selrolor.Zombicide.Backend
{
    /// <summary>
    /// The backend's files over Easy Save 2: each file holds one JSON value (written through the platform's text
    /// protocol, so read back as plain dictionaries, lists and values) under the file's own tag. A file written with a
    /// backup is written to its backup file first, so that one of the two is whole whenever writing stops; reading takes
    /// the file, or the backup when the file is missing or broken.
    /// </summary>
    public static class ES2NoAlloc
    {
        /// <summary>
        /// Writes the data to the backup file, then to the file.
        /// </summary>
        public static void WriteJsonWithBackup(IDictionary<string, object> data, string file, string backupFile)
        {
            JToken token = JToken.Parse(Registry.ProtocolSerializer.Serialize(data));
            if (!string.IsNullOrEmpty(backupFile))
            {
                ES2.Save(token, backupFile);
            }
            ES2.Save(token, file);
        }

        /// <summary>
        /// Reads the file, or its backup when the file is missing or broken; null when neither can be read.
        /// </summary>
        public static object ReadJsonWithBackup(string file, string backupFile)
        {
            object result;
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

        /// <summary>
        /// Deletes the file, or a folder ("Playlive/Profiles/") with all it holds.
        /// </summary>
        public static void Delete(string path)
        {
            ES2.Delete(path);
        }

        private static bool TryReadJson(string file, out object result)
        {
            result = null;
            if (string.IsNullOrEmpty(file) || !ES2.Exists(file))
            {
                return false;
            }

            try
            {
                JToken token = ES2.Load<JToken>(file);
                result = token != null ? Registry.ProtocolSerializer.Deserialize(token.ToString(Newtonsoft.Json.Formatting.None)) : null;
                return result != null;
            }
            catch (Exception e)
            {
                Debug.LogWarning(string.Format("[DB][Files] Reading of {{{0}}} failed with Error = {1}", file, e.Message));
                return false;
            }
        }
    }
}
