/*
 * Loads every promo pack UI layout from the spreadsheet labelled db_ui_layout_promopacks into a
 * list sorted by id, which the generic base catalog reads through GetItems. Initialize does its
 * work synchronously and returns a promise that is already resolved or rejected; IsInitialized
 * becomes true only on success.
 */
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Loading.Spreadsheets;
using RSG;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend.UI
{
    public class BackendUILayoutPromopacksCatalog : BackendCatalogGeneric<IBackendUILayoutPromopack>, IBackendUILayoutPromopacksCatalog
    {
        #region Fields
        private readonly BackendData backendData;
        private const String FILE_LABEL_FOR_SPREADSHEET = "db_ui_layout_promopacks";
        #endregion
        #region Variables
        readonly SortedList<String, IBackendUILayoutPromopack> items = new SortedList<String, IBackendUILayoutPromopack>();
        #endregion

        protected override SortedList<String, IBackendUILayoutPromopack> GetItems()
        {
            return items;
        }

        #region IInitializable Implementation
        public Boolean IsInitialized { get; private set; }

        public IPromise Initialize()
        {
            IPromise promise = null;

            IEnumerable<IDictionary<String, Object>> dictionaries = null;

            IsInitialized = false;

            // Cleared first, so that calling Initialize again rebuilds the list instead of adding
            // duplicate ids.
            items.Clear();

            if (promise == null)
            {
                if (this.backendData == null)
                {
                    promise = Promise.Rejected(new InvalidOperationException("DB is not defined"));
                }
            }

            if (promise == null)
            {
                // A spreadsheet load failure becomes a rejected promise instead of an exception
                // thrown from Initialize.
                try
                {
                    dictionaries = SpreadsheetsHelper.LoadDictionariesSpreadsheet(FILE_LABEL_FOR_SPREADSHEET);
                }
                catch (Exception e)
                {
                    promise = Promise.Rejected(e);
                }
            }

            if (promise == null)
            {
                foreach (IDictionary<String, Object> dictionary in dictionaries)
                {
                    var uiLayoutPromopack = new BackendUILayoutPromopack(dictionary, this.backendData);
                    // SortedList.Add throws when two rows share an Id. That call sits outside the
                    // try block, so such an exception escapes Initialize directly.
                    items.Add(uiLayoutPromopack.Id, uiLayoutPromopack);
                }

                promise = Promise.Resolved();
            }

            // Logs any failure. The promise returned is the original one, so callers still see the
            // rejection.
            promise.Then(() =>
            {
                IsInitialized = true;
            }
            , (e) =>
            {
                UnityEngine.Debug.LogError("[DB][UI][LayoutPromopacks] Loading of " + this + " failed with Error = " + e);
            });

            return promise;
        }
        #endregion

        public BackendUILayoutPromopacksCatalog(BackendData backendData)
        {
            this.backendData = backendData;
        }

        /// <summary>
        /// Reports the backend resources' text, or "{}" when backendData or its Resources is null.
        /// </summary>
        public override String ToString()
        {
            return this.backendData != null && this.backendData.Resources != null ? this.backendData.Resources.ToString() : "{}";
        }
    }
}
