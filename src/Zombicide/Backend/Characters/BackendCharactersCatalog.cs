/*
 * Builds the character catalog from the "db_characters" spreadsheet, one BackendCharacter per row.
 * Rank relations come from the "CharacterRanksRelations" entry of the configurations spreadsheet.
 * Items are kept sorted by id. Each item's change is re-raised with that item's id as the property
 * name. Initialize runs synchronously and threads a single promise variable through guarded steps.
 * The first failing step sets a rejected promise, and every later step is skipped. Through
 * ICollection the catalog is read-only.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RSG;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Loading.Spreadsheets;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.Characters
{
    public class BackendCharactersCatalog : BackendCatalogGeneric<ICharacter>, IBackendCharactersCatalog
    {
        private const string FILE_LABEL_FOR_SPREADSHEET = "db_characters";
        private const string FILE_LABEL_FOR_CONFIGURATIONS = "db_configurations";
        private const string RESOURCE_LABEL_FOR_RANK_RELATIONS = "CharacterRanksRelations";
        private const string FIELD_KEY_FOR_VALUE = "value";

        private readonly BackendData backendData;
        /// <summary>
        /// Keyed and ordered by character id, so ids must be unique.
        /// </summary>
        private readonly SortedList<string, ICharacter> items = new SortedList<string, ICharacter>();

        public BackendCharactersCatalog(BackendData backendData)
        {
            this.backendData = backendData;
        }

        protected override SortedList<string, ICharacter> GetItems()
        {
            return this.items;
        }

        /// <summary>
        /// Linear scan for the character whose currency id equals id. Null or empty input returns
        /// null. Items that are not IBackendCharacter never match.
        /// </summary>
        public ICharacter GetCharacterByCurrency(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }
            return this.items.Values.FirstOrDefault(character =>
            {
                var backendCharacter = character as IBackendCharacter;
                return backendCharacter != null && backendCharacter.Currency != null && string.Equals(backendCharacter.Currency.Id, id);
            });
        }

        #region IInitializable

        public bool IsInitialized { get; private set; }

        public IPromise Initialize()
        {
            // Stays null until a step fails or the last step succeeds. Every step checks it, so
            // steps after a failure are skipped.
            IPromise promise = null;
            IEnumerable<IDictionary<string, object>> spreadsheet = null;
            BackendCharacterRankRelations rankRelations = null;

            this.IsInitialized = false;
            // Clearing first means a failed reload leaves the catalog empty and not initialized.
            this.items.Clear();

            if (promise == null && this.backendData == null)
            {
                promise = Promise.Rejected(new InvalidOperationException("DB is not defined"));
            }

            // The guard on promise guarantees backendData is non-null here, so the access cannot
            // throw.
            if (promise == null && this.backendData.Inventory == null)
            {
                promise = Promise.Rejected(new InvalidOperationException("Inventory is not defined"));
            }

            if (promise == null)
            {
                try
                {
                    spreadsheet = SpreadsheetsHelper.LoadDictionariesSpreadsheet(FILE_LABEL_FOR_SPREADSHEET);
                    IDictionary<string, object> relationsEntry = SpreadsheetsHelper.GetEntry(SpreadsheetsHelper.LoadDictionariesSpreadsheet(FILE_LABEL_FOR_CONFIGURATIONS), RESOURCE_LABEL_FOR_RANK_RELATIONS);
                    // The entry's "value" field holds the dictionary that the rank relations are
                    // built from.
                    rankRelations = new BackendCharacterRankRelations(BackendHelpers.GetDictionarySafely(relationsEntry, FIELD_KEY_FOR_VALUE));
                }
                catch (Exception e)
                {
                    promise = Promise.Rejected(e);
                }
            }

            if (promise == null)
            {
                try
                {
                    foreach (IDictionary<string, object> source in spreadsheet)
                    {
                        var item = new BackendCharacter(source, this.backendData, rankRelations);
                        item.PropertyChanged += this.OnItemPropertyChanged;
                        // A duplicate id makes SortedList.Add throw. The catch below then rejects
                        // the whole load, while items added before the duplicate remain.
                        this.items.Add(item.Id, item);
                    }
                    promise = Promise.Resolved();
                }
                catch (Exception e)
                {
                    promise = Promise.Rejected(e);
                }
            }

            // The method returns the original promise, not this chain, so callers still see a
            // rejection after it has been logged.
            promise.Then(() =>
            {
                this.IsInitialized = true;
            }, e =>
            {
                Debug.LogError(string.Format("[DB][Characters] Loading of {0} failed with Error = {1}", this, e));
            });

            return promise;
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.PropertyChanged != null)
            {
                // The relayed property name is the id of the character that changed.
                this.PropertyChanged(this, new PropertyChangedEventArgs(BackendId.GetObjectId(sender)));
            }
        }

        #endregion

        #region ICollection<ICharacter>

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.items.Values.GetEnumerator();
        }

        IEnumerator<ICharacter> IEnumerable<ICharacter>.GetEnumerator()
        {
            return this.items.Values.GetEnumerator();
        }

        bool ICollection<ICharacter>.IsReadOnly
        {
            // Read-only: Add, Clear and Remove throw NotSupportedException, while Contains and
            // CopyTo read the values.
            get { return true; }
        }

        void ICollection<ICharacter>.Add(ICharacter item)
        {
            throw new NotSupportedException();
        }

        void ICollection<ICharacter>.Clear()
        {
            throw new NotSupportedException();
        }

        bool ICollection<ICharacter>.Contains(ICharacter item)
        {
            return this.items.Values.Contains(item);
        }

        void ICollection<ICharacter>.CopyTo(ICharacter[] array, int arrayIndex)
        {
            this.items.Values.CopyTo(array, arrayIndex);
        }

        bool ICollection<ICharacter>.Remove(ICharacter item)
        {
            throw new NotSupportedException();
        }

        #endregion

        public override string ToString()
        {
            // Prints the inventory, which identifies this catalog in the load-failure log.
            return this.backendData != null && this.backendData.Inventory != null ? this.backendData.Inventory.ToString() : "{}";
        }
    }
}
