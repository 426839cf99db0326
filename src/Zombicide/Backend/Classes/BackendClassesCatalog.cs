/*
 * Loads class definitions from the "db_classes" spreadsheet into a list sorted by id, which the
 * generic catalog base reads through GetItems. Initialize runs its steps one after another. Each
 * step runs only while no result has been set, so the first failure becomes the rejected promise
 * it returns. IsInitialized turns true only after a successful load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Generic;
using RSG;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Loading.Spreadsheets;
using UnityEngine;
using Selrolor.Zombicide.Backend.Catalogs;

namespace Selrolor.Zombicide.Backend.Classes
{

    public class BackendClassesCatalog : BackendCatalogGeneric<IClass>, IBackendClassesCatalog
    {
        private const string FILE_LABEL_FOR_SPREADSHEET = "db_classes";

        private readonly BackendData backendData;
        /// <summary>
        /// Keyed by class id; a duplicate id makes items.Add throw ArgumentException, which is
        /// outside the try block and leaves Initialize by throwing.
        /// </summary>
        private readonly SortedList<string, IClass> items = new SortedList<string, IClass>();

		protected override SortedList<string, IClass> GetItems()
		{
			return items;
		}

        public BackendClassesCatalog(BackendData backendData)
        {
            this.backendData = backendData;
        }

        public bool IsInitialized { get; private set; }
        
        public IPromise Initialize()
        {
            IPromise result = null;
            IEnumerable<IDictionary<string, object>> data = null;
            // Resets state first, so a repeated call starts from an empty list and reads as not
            // initialized until it succeeds.
            IsInitialized = false;
            items.Clear();

            if (result == null && backendData == null)
                result = Promise.Rejected(new InvalidOperationException("DB is not defined"));

            if (result == null)
            {
                try
                {
                    data = SpreadsheetsHelper.LoadDictionariesSpreadsheet(FILE_LABEL_FOR_SPREADSHEET);
                }
                catch (Exception ex)
                {
                    // Spreadsheet load errors become a rejected promise instead of escaping the
                    // method.
                    result = Promise.Rejected(ex);
                }
            }
            
            if (result == null)
            {
                foreach (IDictionary<string, object> itemData in data)
                {
                    BackendClass myItem = new BackendClass(itemData);
					items.Add(myItem.Id, myItem);
                }

                result = Promise.Resolved();
            }

            // Handlers only set the flag or log the error; the original promise is returned, so
            // callers still see any rejection.
            result.Then(
                () =>
                {
                    IsInitialized = true;
                },
                e =>
                {
                    Debug.LogError($"[DB][Classes] Loading of {this} failed with Error = {e}");
                }
            );

            return result;
        }

        public override string ToString()
        {
            // Used in the load-failure log message; prints "{}" when no resources are available.
            return (backendData != null && backendData.Resources != null) ? backendData.Resources.ToString() : "{}";
        }
    }
}
