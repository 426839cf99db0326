/*
 * Loads search results from the db_search spreadsheet into an Id-keyed sorted list and answers
 * lookups by Id. Initialize must run before GetSearchResultForId. It clears the list, checks the
 * backend data, reads the sheet and builds one BackendSearchResult per row. Once an earlier step
 * has produced a rejected promise, every later step is skipped. The base class reads the same list
 * through GetItems.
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

namespace Selrolor.Zombicide.Backend.Search
{
	/// <summary>
	/// Catalog of search results loaded from the spreadsheet
	/// </summary>
	public class BackendSearchResultsCatalog : BackendCatalogGeneric<ISearchResult>, IBackendSearchResultsCatalog
	{
		protected override SortedList<string, ISearchResult> GetItems ()
		{
			return items;
		}
		
		const string FILE_LABEL_FOR_SPREADSHEET = "db_search";
		
		public bool IsInitialized { get; private set; }
		readonly BackendData backendData;
		readonly SortedList<string, ISearchResult> items = new SortedList<string, ISearchResult> ();

		public BackendSearchResultsCatalog (BackendData backendData)
		{
			this.backendData = backendData;
		}

		/// <summary>
		/// Initializes this instance.
		/// </summary>
		/// <returns>The initialization.</returns>
		public IPromise Initialize ()
		{
			IPromise promise = null;
			IEnumerable<IDictionary<string, object>> dictionaries = null;

			IsInitialized = false;
			// Clearing first means a repeat call rebuilds the catalog instead of adding the same
			// Ids again.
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
					var item = new BackendSearchResult (dictionary);
					// SortedList.Add throws ArgumentException on a repeated Id. This loop is
					// outside the try, so such an exception leaves Initialize directly instead of
					// becoming a rejected promise.
					items.Add (item.Id, item);
				}
				
				promise = Promise.Resolved ();
			}

			// IsInitialized becomes true only when the promise resolves. A rejection is logged and
			// the flag stays false.
			promise.Then (() => {
				IsInitialized = true;
			}, e => {
				Debug.LogError (string.Format ("[DB][Search] Loading of {0} failed with Error = {1}", this, e));
			});

			return promise;
		}

		/// <summary>
		/// Gets the search result for identifier.
		/// </summary>
		/// <returns>The search result for identifier.</returns>
		/// <param name="id">Identifier.</param>
		public string GetSearchResultForId(string id)
		{
			// An unknown Id logs an error and yields an empty string. A null Id makes ContainsKey
			// throw ArgumentNullException.
			if (!this.items.ContainsKey(id))
			{
				Debug.LogError("[DB][Search] Invalid search id " + id);
				return string.Empty;
			}
			return this.items[id].GetRandomWeaponId();
		}

		public override string ToString()
		{
			if (backendData != null && backendData.Resources != null)
			{
				return backendData.Resources.ToString();
			}
			
			return "{}";
		}
	}
}
