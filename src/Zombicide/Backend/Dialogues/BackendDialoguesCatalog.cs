/*
 * Loads dialogue rows from the spreadsheet named by FILE_LABEL_FOR_SPREADSHEET into a list sorted
 * by dialog id, which the base catalog reads through GetItems. Initialize clears earlier state,
 * then runs guarded steps in order. The first step that fails sets a rejected promise, and the
 * later steps are skipped. The promise it ends with then sets IsInitialized on success or logs the
 * error on failure, and is returned.
 */
using System;
using System.Collections.Generic;
using RSG;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Loading.Spreadsheets;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.Dialogues
{
    public class BackendDialoguesCatalog : BackendCatalog<IBackendDialog>, IBackendDialoguesCatalog
    {
        private const string FILE_LABEL_FOR_SPREADSHEET = "db_dialogues";

        private readonly BackendData backendData;
        private readonly SortedList<string, IBackendDialog> items = new SortedList<string, IBackendDialog>();

        public BackendDialoguesCatalog(BackendData backendData)
        {
            this.backendData = backendData;
        }

        protected override SortedList<string, IBackendDialog> GetItems()
        {
            return this.items;
        }

        public bool IsInitialized { get; private set; }

        public IPromise Initialize()
        {
            IPromise promise = null;
            IEnumerable<IDictionary<string, object>> spreadsheet = null;

            // The reset comes before loading, so a failed or repeated call never keeps items or a
            // true flag from an earlier load.
            this.IsInitialized = false;
            this.items.Clear();

            if (promise == null && this.backendData == null)
            {
                promise = Promise.Rejected(new InvalidOperationException("DB is not defined"));
            }

            if (promise == null)
            {
                try
                {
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
                    var item = new BackendDialog(source, this, this.backendData);
                    // A duplicate id makes SortedList.Add throw. This loop is outside the try, so
                    // that exception leaves Initialize directly rather than as a rejected promise.
                    this.items.Add(item.Id, item);
                }
                promise = Promise.Resolved();
            }

            // Promise.Resolved and Promise.Rejected return promises that are already settled, so
            // these handlers run at once, before the promise is returned.
            promise.Then(() =>
            {
                this.IsInitialized = true;
            }, e =>
            {
                Debug.LogError(string.Format("[DB][Dialogues] Loading of {0} failed with Error = {1}", this, e));
            });

            return promise;
        }

        public override string ToString()
        {
            // Falls back to "{}" when the backend data or its resources are missing, so the error
            // log in Initialize can still be formatted.
            return this.backendData != null && this.backendData.Resources != null ? this.backendData.Resources.ToString() : "{}";
        }
    }
}
