/*
 * Loads rarities from a spreadsheet resource into a sorted list keyed by Id, which the generic
 * catalog base reads through GetItems. Initialize runs as a chain of steps that share one promise
 * variable. Each step runs only while no earlier step has set that variable, so the first failure
 * becomes the returned rejected promise. On success a continuation sets IsInitialized; on failure
 * the error is logged, with ToString describing the backend resources.
 */
using System;
using System.Collections.Generic;
using RSG;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Loading.Spreadsheets;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.Rarities
{
    public class BackendRaritiesCatalog : BackendCatalogGeneric<IRarity>, IBackendRaritiesCatalog
    {
        private const string FILE_LABEL_FOR_SPREADSHEET = "db_rarities";

        private readonly BackendData backendData;
        private readonly SortedList<string, IRarity> items = new SortedList<string, IRarity>();

        public BackendRaritiesCatalog(BackendData backendData)
        {
            this.backendData = backendData;
        }

        protected override SortedList<string, IRarity> GetItems()
        {
            return this.items;
        }

        public bool IsInitialized { get; private set; }

        public IPromise Initialize()
        {
            IPromise promise = null;
            IEnumerable<IDictionary<string, object>> spreadsheet = null;

            this.IsInitialized = false;
            this.items.Clear();

            // Without BackendData the load is rejected instead of going on.
            if (promise == null && this.backendData == null)
            {
                promise = Promise.Rejected(new InvalidOperationException("DB is not defined"));
            }

            if (promise == null)
            {
                try
                {
                    // Spreadsheet loading errors are caught and become a rejected promise, not an
                    // exception from Initialize.
                    spreadsheet = SpreadsheetsHelper.LoadDictionariesSpreadsheet(FILE_LABEL_FOR_SPREADSHEET);
                }
                catch (Exception e)
                {
                    promise = Promise.Rejected(e);
                }
            }

            if (promise == null)
            {
                foreach (IDictionary<string, object> source in spreadsheet)
                {
                    var item = new BackendRarity(source);
                    // Rows are keyed by their Id; a duplicate Id makes SortedList.Add throw.
                    this.items.Add(item.Id, item);
                }
                promise = Promise.Resolved();
            }

            // IsInitialized turns true only through the resolve handler, so it stays false after
            // any rejected step.
            promise.Then(() =>
            {
                this.IsInitialized = true;
            }, e =>
            {
                Debug.LogError(string.Format("[DB][Rarities] Loading of {0} failed with Error = {1}", this, e));
            });

            return promise;
        }

        public override string ToString()
        {
            // Falls back to "{}" when the data or its resources are missing.
            return this.backendData != null && this.backendData.Resources != null ? this.backendData.Resources.ToString() : "{}";
        }
    }
}
