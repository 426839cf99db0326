/*
 * Key/value storage backed by a JSON file and its backup copy. Initialize must run first: it loads
 * the file, or the template when the file gives no data, and sets IsInitialized only on success.
 * Each UpdateProperties call applies removals, then sets or deletes keys, and writes the whole
 * dictionary again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RSG;
using Selrolor.Playlive.Services;
using UnityEngine;

namespace Selrolor.Zombicide.Backend
{
    // Values are kept in the form they are read back in, so that they read the same after a restart.
    public class BackendFileStorage : IBackendFileStorage
    {
        private const string BACKUP_FILE_POSTFIX = "_backup";

        /// <summary>
        /// Starting content, used only when reading the file gives no data.
        /// </summary>
        protected readonly IDictionary<string, object> template;

        private readonly string file;

        public BackendFileStorage(string file, IDictionary<string, object> template = null)
        {
            this.file = file;
            this.template = template;
            this.Properties = new Dictionary<string, object>();
        }

        #region IBackendFileStorage

        public string Id
        {
            get { return this.file; }
        }

        public IDictionary<string, object> Properties { get; private set; }

        public bool IsInitialized { get; protected set; }

        public virtual IPromise Initialize()
        {
            IPromise promise = null;
            this.IsInitialized = false;

            if (string.IsNullOrEmpty(this.file))
            {
                promise = Promise.Rejected(new InvalidOperationException("File is not defined"));
            }

            if (promise == null)
            {
                try
                {
                    // The backup path is the file name with the postfix appended.
                    var data = ES2NoAlloc.ReadJsonWithBackup(this.file, this.file + BACKUP_FILE_POSTFIX) as IDictionary<string, object>;
                    this.Properties = data != null
                        ? new Dictionary<string, object>(data)
                        : this.template != null ? (IDictionary<string, object>)ToStoredForm(this.template) : new Dictionary<string, object>();
                    promise = Promise.Resolved();
                }
                catch (Exception e)
                {
                    promise = Promise.Rejected(e);
                }
            }

            // This Then only sets the flag or logs. Callers get the same promise and see the same
            // outcome.
            promise.Then(() =>
            {
                this.IsInitialized = true;
            }, e =>
            {
                Debug.LogError(string.Format("[DB][Files] Initializing of {0} failed with Error = {1}", this, e));
            });

            return promise;
        }

        public IPromise UpdateProperties(IDictionary<string, object> properties, IEnumerable<string> removed = null)
        {
            try
            {
                if (removed != null)
                {
                    // Keys are copied first, so changes to the caller's collection during the loop
                    // do not break it. Removals run before sets, so a key that is both removed and
                    // set ends up set.
                    foreach (string key in removed.ToArray())
                    {
                        this.Properties.Remove(key);
                    }
                }

                if (properties != null)
                {
                    foreach (KeyValuePair<string, object> property in properties.ToArray())
                    {
                        // A null value deletes the key instead of storing null.
                        if (property.Value == null)
                        {
                            this.Properties.Remove(property.Key);
                        }
                        else
                        {
                            // Values go through ToStoredForm, so an in-memory update already has
                            // the types a later Initialize would read back.
                            this.Properties[property.Key] = ToStoredForm(property.Value);
                        }
                    }
                }

                // The writer gets a copy, so later updates to Properties do not change data
                // already handed over. Any exception, from writing or converting, turns into a
                // rejected promise.
                this.WriteData(new Dictionary<string, object>(this.Properties));
                return Promise.Resolved();
            }
            catch (Exception e)
            {
                return Promise.Rejected(e);
            }
        }

        public IPromise UpdateProperties(string key, object value)
        {
            return this.UpdateProperties(new Dictionary<string, object> { { key, value } });
        }

        #endregion

        /// <summary>
        /// Subclasses can replace how the data is written.
        /// </summary>
        protected virtual void WriteData(IDictionary<string, object> data)
        {
            BackendNoPlayliveWriteBatching.Write(data, this.file, this.file + BACKUP_FILE_POSTFIX, true);
        }

        private static object ToStoredForm(object value)
        {
            // Round-trips the value through the protocol serializer.
            return Registry.ProtocolSerializer.Deserialize(Registry.ProtocolSerializer.Serialize(value));
        }

        public override string ToString()
        {
            return string.Format("{{{0}}}", this.file);
        }
    }
}
