/*
 * Loads characters bundles from the db_characters_bundles spreadsheet into a list sorted by id and
 * reports completion through a promise. Initialize clears earlier state and then runs its steps in
 * turn, each only if no earlier step produced a rejected promise. A missing BackendData rejects, a
 * spreadsheet load exception rejects, and otherwise every row becomes a bundle. IsInitialized
 * becomes true only on resolution, and failures are logged.
 */
using System;
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Loading;
using Selrolor.Zombicide.Loading.Spreadsheets;
using RSG;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.CharactersBundles {
	public class BackendCharactersBundlesCatalog : BackendCatalogGeneric<ICharactersBundle>,
		IBackendCharactersBundlesCatalog {
		private const string FILE_LABEL_FOR_SPREADSHEET = "db_characters_bundles";

		private readonly BackendData backendData = null;
		private readonly SortedList<string, ICharactersBundle> items = new SortedList<string, ICharactersBundle>();

		public BackendCharactersBundlesCatalog(BackendData backendData) : base() {
			this.backendData = backendData;
		}

		protected override SortedList<string, ICharactersBundle> GetItems() {
			return this.items;
		}

		#region interface implementation

		public bool IsInitialized { get; private set; }

		public IPromise Initialize() {
			IPromise promise = null;
			IEnumerable<IDictionary<string, object>> charactersBundlesInfos = null;
			this.IsInitialized = false;
			// Clearing happens before any check, so a failed re-initialization leaves the catalog
			// empty with IsInitialized false.
			this.items.Clear();

			if (promise == null && this.backendData == null) {
				promise = Promise.Rejected(new InvalidOperationException("DB is not defined"));
			}

			if (promise == null) {
				try {
					charactersBundlesInfos = SpreadsheetsHelper.LoadDictionariesSpreadsheet(FILE_LABEL_FOR_SPREADSHEET);
				} catch (Exception exception) {
					promise = Promise.Rejected(exception);
				}
			}

			if (promise == null) {
				foreach (var characterBundleInfo in charactersBundlesInfos) {
					var characterBundle = new BackendCharactersBundle(characterBundleInfo);
					// SortedList.Add throws on a duplicate id. That exception is not caught here,
					// so it leaves Initialize instead of becoming a rejected promise.
					this.items.Add(characterBundle.Id, characterBundle);
				}

				promise = Promise.Resolved();
			}

			// The handlers only set the flag or log the error. The original promise is returned,
			// so callers still see the original outcome.
			promise.Then(() => { this.IsInitialized = true; },
				(Exception e) => {
					Debug.LogError(
						string.Format("[DB][Characters Bundles] Loading of {0} failed with Error = {1}", this, e));
				}
			);

			return promise;
		}

		#endregion

		/// <summary>
		/// Used in the failure log message; it prints the resources object, or "{}" when it is
		/// unavailable.
		/// </summary>
		public override string ToString() {
			return this.backendData != null && this.backendData.Resources != null
				? this.backendData.Resources.ToString()
				: "{}";
		}
	}
}
