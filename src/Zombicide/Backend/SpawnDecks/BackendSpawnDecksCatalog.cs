/*
 * Loads spawn decks from the db_spawn_decks spreadsheet into an Id-keyed sorted list, which the
 * base class reads through GetItems. Initialize clears the list and rejects when no backend data
 * exists or when reading the sheet throws. Otherwise it creates a BackendSpawnDeck per row, with
 * this catalog as parent, and returns a resolved promise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Selrolor.Playlive;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Resources;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Loading.Spreadsheets;
using RSG;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.SpawnDecks
{
	public class BackendSpawnDecksCatalog : BackendCatalogGeneric<ISpawnDeck>, IBackendSpawnDecksCatalog
	{
		const string FILE_LABEL_FOR_SPREADSHEET = "db_spawn_decks";
		
		public bool IsInitialized { get; private set; }
		readonly BackendData backendData;
		readonly SortedList<string, ISpawnDeck> items = new SortedList<string, ISpawnDeck> ();
		
		public BackendSpawnDecksCatalog (BackendData backendData)
		{
			this.backendData = backendData;
		}

		protected override SortedList<string, ISpawnDeck> GetItems ()
		{
			return items;
		}
		
		public IPromise Initialize ()
		{
			IPromise promise = null;
			IEnumerable<IDictionary<string, object>> dictionaries = null;
			
			IsInitialized = false;
			// Clearing happens before any check, so even a failed call leaves the catalog empty.
			items.Clear ();
			
			// Check data base
			if (promise == null && backendData == null) {
				promise = Promise.Rejected (new InvalidOperationException ("DB is not defined"));
			}
			
			// Read data from Spreadsheet
			if (promise == null) {
				try {
					dictionaries = SpreadsheetsHelper.LoadDictionariesSpreadsheet (FILE_LABEL_FOR_SPREADSHEET);
				} catch (Exception e) {
					promise = Promise.Rejected (e);
				}
			}
			
			// Load
			if (promise == null) {
				
				foreach (var dictionary in dictionaries) {
					var item = new BackendSpawnDeck(dictionary, this);
					// A repeated Id makes SortedList.Add throw. That happens outside the try, so
					// it is not turned into a rejected promise.
					items.Add(item.Id, item);
				}
				
				promise = Promise.Resolved ();
			}
			
			// IsInitialized flips to true only on resolution. On rejection the error is logged and
			// the flag stays false.
			promise.Then (() => {
				IsInitialized = true;
			}, e => {
				Debug.LogError (string.Format ("[DB][SpawnDecks] Loading of {0} failed with Error = {1}", this, e));
			});
			
			return promise;
		}

		public override string ToString()
		{
			if (backendData != null && backendData.Inventory != null)
			{
				return backendData.Inventory.ToString();
			}
			
			return "{}";
		}
	}
}
