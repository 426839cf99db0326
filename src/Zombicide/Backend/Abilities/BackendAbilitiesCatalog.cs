/*
 * Builds an in-memory catalog of abilities from the "db_abilities" spreadsheet and keys each one
 * by its Id in a sorted list that the generic catalog base reads through GetItems. Initialize
 * clears the catalog, rejects if no backend data was supplied, loads the spreadsheet rows and
 * wraps each row in a BackendAbility that receives this catalog and the backend data. A failure at
 * any step becomes a rejected promise, which is logged. IsInitialized becomes true only when the
 * returned promise resolves.
 */
using System;
using Selrolor.Playlive.Entities;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Loading.Spreadsheets;
using RSG;
using Selrolor.Zombicide.Backend.Catalogs;
using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend.Abilities
{
	public class BackendAbilitiesCatalog : BackendCatalogGeneric<IAbility>, IBackendAbilitiesCatalog
	{
	    private const string FILE_LABEL_FOR_SPREADSHEET = "db_abilities";
        
	    private readonly BackendData backendData;
	    private readonly SortedList<string, IAbility> items = new SortedList<string, IAbility>();

		public BackendAbilitiesCatalog(BackendData backendData)
		{
		    this.backendData = backendData;
		}

		#region BackendCatalogGeneric<IAbility> implementation
		
		protected override SortedList<string, IAbility> GetItems() { return items; }
        
		#endregion

		#region IInitializable implementation

		public bool IsInitialized { get; private set; }

		public IPromise Initialize()
		{
		    IPromise promise = null;

            // Local variables
            IEnumerable<IDictionary<string, object>> spreadsheet = null;

            // Reset all variables
            this.IsInitialized = false;
		    // Clearing first makes a repeated Initialize rebuild the catalog instead of appending
		    // to it.
		    this.items.Clear();

		    // Check data
		    if ((promise == null) && (this.backendData == null))
		    {
		        // Once promise is set, every later step is skipped and this rejection is what the
		        // caller receives.
		        promise = Promise.Rejected(new InvalidOperationException("DB is not defined"));
		    }

            // Loading spreadsheet with properties
		    if (promise == null)
		    {
                try
                {
                    // Loading exceptions are caught so the caller sees a rejected promise, not a
                    // thrown exception.
                    spreadsheet = SpreadsheetsHelper.LoadDictionariesSpreadsheet(FILE_LABEL_FOR_SPREADSHEET);
                }
                catch (Exception e)
                {
                    promise = Promise.Rejected(e);
                }
		    }

            // Creating catalog data
		    if (promise == null)
		    {
		        foreach (var properties in spreadsheet)
		        {
                    BackendAbility newItem = new BackendAbility(properties, this, this.backendData);
					
		            // SortedList.Add throws on a duplicate or null Id, and that exception is not
		            // caught here, so it leaves Initialize as a throw rather than as a rejection.
		            this.items.Add(newItem.Id, newItem);
		        }

		        promise = Promise.Resolved();
		    } 
     
            // Initializing
            promise.Then(
                () =>
                {
                    this.IsInitialized = true;
                },
                (e) =>
                {
                    UnityEngine.Debug.LogError(string.Format("[DB][Abilities] Loading of {0} failed with Error = {1}", this, e));
                });

		    return promise;
		}

		#endregion

        public override string ToString()
        {
            // Describes the catalog by the inventory's text, or "{}" when the data or inventory is
            // missing; the failure log message in Initialize uses it.
            return this.backendData != null && this.backendData.Inventory != null ? this.backendData.Inventory.ToString() : "{}";
        }
	}
}
