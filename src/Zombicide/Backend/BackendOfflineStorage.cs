/*
 * Keeps a property dictionary in a local key-value storage and mirrors it to an optional remote
 * one, using a time stamp stored under a reserved key to decide which side is newer.
 * UpdateProperties writes locally first, then pushes the same stamped change to the remote side
 * and records the outcome in SynchronizationState rather than failing. Synchronize compares the
 * two stamps and copies the newer side wholesale over the older. Initialize must run before use:
 * it initializes the local storage and then synchronizes whenever the last recorded state is not
 * Succeeded.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RSG;
using Selrolor.Zombicide.Backend.Times;
using UnityEngine;

namespace Selrolor.Zombicide.Backend
{
    // Changes are made locally first: a failed remote change leaves the storage unsynchronized, not failed.
    public class BackendOfflineStorage : IBackendOfflineStorage
    {
        /// <summary>
        /// Reserved key for the last-change stamp; caller-supplied removals of this key are
        /// filtered out so a stamp is never deleted through UpdateProperties.
        /// </summary>
        protected const string PROPERTY_KEY_FOR_TIME = "$time";

        /// <summary>
        /// Stamps are written in this format with the invariant culture and parsed back in
        /// GetStorageStatus as universal time, so remote and local stamps compare as DateTime
        /// values.
        /// </summary>
        private const string TIME_FORMAT = "yyyy-MM-ddTHH:mm:ss.fffZ";

        protected readonly IBackendKeyValueStorageGeneric remoteStorage;

        protected readonly IBackendKeyValueStorageGeneric localStorage;

        protected readonly IBackendTime time;

        public BackendOfflineStorage(IBackendKeyValueStorageGeneric remoteStorage, IBackendKeyValueStorageGeneric localStorage, IBackendTime time)
        {
            this.remoteStorage = remoteStorage;
            this.localStorage = localStorage;
            this.time = time;
        }

        #region IBackendOfflineStorage

        public string Id
        {
            get { return this.localStorage != null ? this.localStorage.Id : null; }
        }

        public IDictionary<string, object> Properties
        {
            get { return this.localStorage != null ? this.localStorage.Properties : null; }
        }

        public bool IsInitialized { get; private set; }

        public BackendOfflineStorageState SynchronizationState { get; private set; }

        public bool IsSynchronized
        {
            get { return this.SynchronizationState == BackendOfflineStorageState.Succeeded; }
        }

        public Exception SynchronizationError { get; private set; }

        public bool WaitForSynchronization { get; set; }

        /// <summary>
        /// The returned promise is the initialization chain itself; the logging and IsInitialized
        /// branch hangs off it separately, so IsInitialized turns true only after success.
        /// </summary>
        public virtual IPromise Initialize()
        {
            IPromise promise = null;
            this.IsInitialized = false;

            if (this.localStorage == null)
            {
                promise = Promise.Rejected(new InvalidOperationException("Local storage is not defined"));
            }

            if (promise == null)
            {
                var initializable = this.localStorage as Types.IInitializable;
                promise = initializable != null && !initializable.IsInitialized ? initializable.Initialize() : Promise.Resolved();
                // Synchronization errors are swallowed here so an unreachable remote does not fail
                // initialization; the failure still shows in SynchronizationState and
                // SynchronizationError.
                promise = promise.Then(() => this.IsSynchronizationNeeded ? this.Synchronize().Catch(e => { }) : Promise.Resolved());
            }

            promise.Then(() =>
            {
                this.IsInitialized = true;
            }, e =>
            {
                Debug.LogError(string.Format("[DB][Offline] Initializing of {0} failed with Error = {1}", this, e));
            });

            return promise;
        }

        public IPromise UpdateProperties(IDictionary<string, object> properties, IEnumerable<string> removed = null)
        {
            if (this.localStorage == null)
            {
                return Promise.Rejected(new InvalidOperationException("Local storage is not defined"));
            }

            // Copied so that adding the time key does not modify the caller's dictionary.
            var changed = properties != null ? new Dictionary<string, object>(properties) : new Dictionary<string, object>();
            string[] removedKeys = removed != null ? removed.Where(key => key != PROPERTY_KEY_FOR_TIME).ToArray() : null;
            if (this.remoteStorage != null)
            {
                // Only stamped when a remote exists, since the stamp is used solely to compare
                // against it.
                changed[PROPERTY_KEY_FOR_TIME] = this.Now.ToString(TIME_FORMAT, CultureInfo.InvariantCulture);
            }

            return this.localStorage.UpdateProperties(changed, removedKeys)
                .Then(() =>
                {
                    if (this.remoteStorage == null)
                    {
                        return Promise.Resolved();
                    }

                    // The rejection handler turns a remote failure into a resolved promise, so
                    // even with WaitForSynchronization set the call resolves; the flag only makes
                    // the caller wait until the remote attempt has finished.
                    IPromise remoteUpdate = this.UpdateRemoteProperties(changed, removedKeys)
                        .Then(() => this.SetSynchronizationState(BackendOfflineStorageState.Succeeded, null),
                            e => this.SetSynchronizationState(BackendOfflineStorageState.Failed, e));
                    return this.WaitForSynchronization ? remoteUpdate : Promise.Resolved();
                });
        }

        public IPromise Synchronize()
        {
            if (this.remoteStorage == null)
            {
                this.SetSynchronizationState(BackendOfflineStorageState.Succeeded, null);
                return Promise.Resolved();
            }

            IPromise promise;
            try
            {
                StorageStatus remoteStatus = this.GetRemoteStorageStatus();
                StorageStatus localStatus = GetStorageStatus(this.localStorage);
                // Remote wins when it has a valid stamp and local does not, or when its stamp is
                // later; e.g. remote 10:05 against local 10:00 copies remote down. Local keys
                // missing remotely are removed, so local becomes an exact copy.
                if (remoteStatus.State == StorageState.Avaliable && (localStatus.State != StorageState.Avaliable || remoteStatus.Time > localStatus.Time))
                {
                    IDictionary<string, object> remoteProperties = this.remoteStorage.Properties;
                    string[] removed = this.localStorage.Properties.Keys.Where(key => !remoteProperties.ContainsKey(key)).ToArray();
                    promise = this.localStorage.UpdateProperties(new Dictionary<string, object>(remoteProperties), removed);
                }
                else if (remoteStatus.State != StorageState.Unavaliable && localStatus.State == StorageState.Avaliable && (remoteStatus.State == StorageState.Invalid || remoteStatus.Time < localStatus.Time))
                {
                    promise = this.SetRemoteProperties(new Dictionary<string, object>(this.localStorage.Properties));
                }
                else if (remoteStatus.State == StorageState.Unavaliable)
                {
                    promise = Promise.Rejected(new InvalidOperationException("Remote storage is not available"));
                }
                else
                {
                    promise = Promise.Resolved();
                }
            }
            catch (Exception e)
            {
                // Exceptions thrown while reading either storage become a rejected promise, so
                // they are recorded in the state below like asynchronous failures.
                promise = Promise.Rejected(e);
            }

            // The error is stored and then rethrown, so callers of Synchronize still see the
            // rejection.
            return promise.Then(() => this.SetSynchronizationState(BackendOfflineStorageState.Succeeded, null),
                e =>
                {
                    this.SetSynchronizationState(BackendOfflineStorageState.Failed, e);
                    throw e;
                });
        }

        #endregion

        protected virtual bool IsSynchronizationNeeded
        {
            get { return this.SynchronizationState != BackendOfflineStorageState.Succeeded; }
        }

        /// <summary>
        /// Virtual so a subclass can supply the remote status differently from reading the remote
        /// properties directly.
        /// </summary>
        protected virtual StorageStatus GetRemoteStorageStatus()
        {
            return GetStorageStatus(this.remoteStorage);
        }

        protected virtual IPromise UpdateRemoteProperties(IDictionary<string, object> changedProperties, IEnumerable<string> removedProperties)
        {
            return this.remoteStorage != null ? this.remoteStorage.UpdateProperties(changedProperties, removedProperties) : Promise.Resolved();
        }

        protected virtual IPromise SetRemoteProperties(IDictionary<string, object> properties)
        {
            if (this.remoteStorage == null)
            {
                return Promise.Resolved();
            }
            // Remote keys absent from the given set are removed, making the remote an exact copy
            // rather than a merge.
            string[] removed = this.remoteStorage.Properties.Keys.Where(key => !properties.ContainsKey(key)).ToArray();
            return this.remoteStorage.UpdateProperties(properties, removed);
        }

        private DateTime Now
        {
            // Falls back to the system UTC clock when no time source was given.
            get { return this.time != null ? this.time.Now : DateTime.UtcNow; }
        }

        private void SetSynchronizationState(BackendOfflineStorageState state, Exception error)
        {
            this.SynchronizationState = state;
            this.SynchronizationError = error;
        }

        private static StorageStatus GetStorageStatus(IBackendKeyValueStorageGeneric storage)
        {
            // A missing storage or property map counts as Unavailable; a present map without a
            // parseable stamp counts as Invalid, which Synchronize treats as safe to overwrite.
            if (storage == null || storage.Properties == null)
            {
                return new StorageStatus(StorageState.Unavaliable, default(DateTime));
            }

            string time = BackendHelpers.GetStringSafely(storage.Properties, PROPERTY_KEY_FOR_TIME);
            DateTime result;
            return !string.IsNullOrEmpty(time) && DateTime.TryParse(time, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out result)
                ? new StorageStatus(StorageState.Avaliable, result)
                : new StorageStatus(StorageState.Invalid, default(DateTime));
        }

        public override string ToString()
        {
            // Doubled braces are literal, so an Id of abc prints as {abc}.
            return string.Format("{{{0}}}", this.Id);
        }
    }
}
