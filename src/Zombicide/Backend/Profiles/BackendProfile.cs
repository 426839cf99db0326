/*
 * Keeps one profile as a local JSON file named from its label, with a backup copy. Initialize must
 * run first: it reads the file, or builds a new profile from the template when nothing is read,
 * then fills in any template keys the stored profile lacks and writes back only if something
 * changed. After that, UpdateProperties edits the in-memory properties and writes the whole
 * profile on every call. Template and update values go through a serialize and deserialize round
 * trip, so in-memory values take the protocol serializer's form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RSG;
using Selrolor.Playlive;
using Selrolor.Playlive.Services;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.Profiles
{
    public class BackendProfile : IBackendProfile
    {
        private const string BACKUP_FILE_POSTFIX = "_backup";

        /// <summary>
        /// Null means no template, which Initialize treats as an empty set of properties.
        /// </summary>
        private readonly IDictionary<string, object> template;

        public BackendProfile(string label, IDictionary<string, object> template, IBackendProfilesCatalog parent)
        {
            this.Label = label;
            this.template = template;
            this.Parent = parent;
            // Properties start as an empty map, so they are never null before Initialize runs.
            this.Properties = new Dictionary<string, object>();
        }

        #region IBackendProfile

        public string Id { get; private set; }

        public string Label { get; private set; }

        public DateTime Created { get; private set; }

        public IDictionary<string, object> Properties { get; private set; }

        public IBackendProfilesCatalog Parent { get; private set; }

        public bool IsInitialized { get; private set; }

        #endregion

        private string File
        {
            // The label is appended directly to the profiles path, so it serves as the file name.
            get { return BackendNoPlaylive.PROFILES_PATH + this.Label; }
        }

        public IPromise Initialize()
        {
            this.IsInitialized = false;
            try
            {
                if (string.IsNullOrEmpty(this.Label))
                {
                    throw new InvalidOperationException("Profile label is not defined");
                }

                // A null result, or anything that is not a dictionary, is handled as a new
                // profile.
                var data = ES2NoAlloc.ReadJsonWithBackup(this.File, this.File + BACKUP_FILE_POSTFIX) as IDictionary<string, object>;
                IDictionary<string, object> templateProperties = this.template != null ? ToStoredForm(this.template) : new Dictionary<string, object>();
                // A new profile always needs to be written; a loaded one is written only if a step
                // below changes it.
                bool isChanged = data == null;
                if (data == null)
                {
                    this.Id = BackendHelpers.GenerateId();
                    this.Created = BackendNoPlaylive.Now;
                    this.Properties = templateProperties;
                }
                else
                {
                    this.Id = BackendHelpers.GetStringSafely(data, ResourceFields.Id.Value);
                    // A missing or unreadable creation time falls back to now, and that alone does
                    // not mark the profile as changed.
                    this.Created = BackendHelpers.GetDateTimeSafely(data, ResourceFields.Created.Value) ?? BackendNoPlaylive.Now;
                    this.Properties = BackendHelpers.GetDictionarySafely(data, ResourceFields.Properties.Value) ?? new Dictionary<string, object>();
                    // Only keys that are absent get filled from the template, so stored values
                    // win. Example: stored {a:1} with template {a:5, b:2} gives {a:1, b:2} and a
                    // write.
                    foreach (KeyValuePair<string, object> property in templateProperties.Where(kv => !this.Properties.ContainsKey(kv.Key)))
                    {
                        this.Properties[property.Key] = property.Value;
                        isChanged = true;
                    }
                    // A stored profile without an id gets a fresh one and is marked for writing,
                    // so the new id is saved.
                    if (string.IsNullOrEmpty(this.Id))
                    {
                        this.Id = BackendHelpers.GenerateId();
                        isChanged = true;
                    }
                }

                if (isChanged)
                {
                    this.Write();
                }
            }
            catch (Exception e)
            {
                // IsInitialized stays false, and any exception, including one from the write,
                // becomes a rejected promise.
                Debug.LogError(string.Format("[DB][Profiles] Initializing of {0} failed with Error = {1}", this, e));
                return Promise.Rejected(e);
            }

            this.IsInitialized = true;
            return Promise.Resolved();
        }

        /// <summary>
        /// Removals run before updates, so a key that appears in both ends up with the update's
        /// value. A null value in properties also removes its key. Both inputs are copied to arrays
        /// before iterating.
        /// </summary>
        public IPromise UpdateProperties(IDictionary<string, object> properties, IEnumerable<string> removed = null)
        {
            try
            {
                if (removed != null)
                {
                    foreach (string key in removed.ToArray())
                    {
                        this.Properties.Remove(key);
                    }
                }
                if (properties != null)
                {
                    foreach (KeyValuePair<string, object> property in properties.ToArray())
                    {
                        if (property.Value == null)
                        {
                            this.Properties.Remove(property.Key);
                        }
                        else
                        {
                            this.Properties[property.Key] = Registry.ProtocolSerializer.Deserialize(Registry.ProtocolSerializer.Serialize(property.Value));
                        }
                    }
                }
                // The whole profile is written even when nothing changed, and an exception from
                // the write becomes a rejected promise.
                this.Write();
                return Promise.Resolved();
            }
            catch (Exception e)
            {
                return Promise.Rejected(e);
            }
        }

        private void Write()
        {
            // The properties are shallow-copied into a new dictionary for the data handed to the
            // writer.
            var data = new Dictionary<string, object>
            {
                { ResourceFields.Id.Value, this.Id },
                { ResourceFields.Label.Value, this.Label },
                { ResourceFields.Created.Value, BackendHelpers.ConvertToString(this.Created) },
                { ResourceFields.Properties.Value, new Dictionary<string, object>(this.Properties) }
            };
            BackendNoPlayliveWriteBatching.Write(data, this.File, this.File + BACKUP_FILE_POSTFIX, true);
        }

        private static IDictionary<string, object> ToStoredForm(IDictionary<string, object> value)
        {
            // If the round trip does not produce a dictionary, the template becomes an empty map.
            return Registry.ProtocolSerializer.Deserialize(Registry.ProtocolSerializer.Serialize(value)) as IDictionary<string, object> ?? new Dictionary<string, object>();
        }

        public override string ToString()
        {
            // Formats as {label|id}, with the braces doubled in the format string to escape them.
            return string.Format("{{{0}|{1}}}", this.Label, this.Id);
        }
    }
}
