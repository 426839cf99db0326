/*
 * Loads every unlocking level from the "db_unlocking_levels" spreadsheet into a list sorted by id,
 * and answers whether a level of a given type is available. Queries return false until Initialize
 * has resolved. Each level's change events are raised again by the catalog with the level's id as
 * the property name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Loading.Spreadsheets;
using RSG;
using SortedList = System.Collections.Generic.SortedList<string, Selrolor.Zombicide.Backend.UnlockingLevels.IBackendUnlockingLevel>;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.UnlockingLevels
{
    public class BackendUnlockingLevelsCatalog : BackendCatalog<IBackendUnlockingLevel>, IBackendUnlockingLevelsCatalog
    {
        private const string FILE_LABEL_FOR_SPREADSHEET = "db_unlocking_levels";

        private readonly BackendData backendData;
        /// <summary>
        /// Keyed by each level's Id. SortedList.Add throws on a duplicate Id, and the exception
        /// leaves Initialize as a thrown error, not as a rejected promise.
        /// </summary>
        private readonly SortedList items = new SortedList();

        public BackendUnlockingLevelsCatalog(BackendData backendData)
        {
            this.backendData = backendData;
        }
        protected override SortedList GetItems()
        {
            return items;
        }
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(BackendId.GetObjectId(sender));
        }

        public bool IsInitialized
        {
            get;
            private set;
        }
        public IPromise Initialize()
        {
            // A null promise means no step has failed yet. Each later step runs only while it is
            // still null, so the first failure becomes the returned promise.
            IPromise promise = null;

            IEnumerable<IDictionary<string, object>> unlockingLevelsSpreadsheet = null;

            // The state is reset before loading. A failed reload therefore leaves an empty catalog
            // with IsInitialized false.
            IsInitialized = false;
            items.Clear();

            if (promise == null &&
                backendData == null)
            {
                promise = Promise.Rejected(new InvalidOperationException("DB is not defined"));
            }

            if (promise == null)
            {
                try
                {
                    // Load errors are caught here and become a rejection. Errors thrown while
                    // building the levels below are not caught.
                    unlockingLevelsSpreadsheet = SpreadsheetsHelper.LoadDictionariesSpreadsheet(FILE_LABEL_FOR_SPREADSHEET);
                }
                catch (Exception ex)
                {
                    promise = Promise.Rejected(ex);
                }
            }

            if (promise == null)
            {
                foreach (IDictionary<string, object> unlockingLevel in unlockingLevelsSpreadsheet)
                {
                    BackendUnlockingLevel backendUnlockingLevel = new BackendUnlockingLevel(unlockingLevel, this, backendData);
                    backendUnlockingLevel.PropertyChanged += OnPropertyChanged;
                    items.Add(backendUnlockingLevel.Id, backendUnlockingLevel);
                }
                // All levels are built synchronously, so the promise is already resolved when it
                // is returned.
                promise = Promise.Resolved();
            }

            // The handlers are attached to the same promise that is returned. Callers still see a
            // rejection, and IsInitialized turns true only on success.
            promise
                .Then(
                    () =>
                    {
                        IsInitialized = true;
                    },
                    e =>
                    {
                        Debug.LogError($"[DB][UnlockingLevels] Loading of {this} failed with Error = {e}");
                    }
                );

            return promise;
        }

        public bool IsUnlockingLevelAvailable(ConstantsUnlockingLevels.Type unlockingLevelType)
        {
            if (!IsInitialized)
            {
                return false;
            }

            // The type is mapped to the spreadsheet id used as the key. A type with no row logs a
            // warning and counts as unavailable.
            string unlockingLevelId = ConstantsUnlockingLevels.GetUnlockingLevelId(unlockingLevelType);
            if (!items.ContainsKey(unlockingLevelId))
            {
                Debug.LogWarning($"[DB[UnlockingLevels] Unlocking level of type: {unlockingLevelType} is not defined");
                return false;
            }

            IBackendUnlockingLevel unlockingLevel = items[unlockingLevelId];
            // The final availability depends on the level's linked mission, as computed by
            // IBackendUnlockingLevel.IsAvailable.
            return unlockingLevel != null && unlockingLevel.IsAvailable;
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
