/*
 * Loads the buildings from the db_buildings spreadsheet into a list sorted by building id. The
 * generic catalog base reads that list through GetItems. Initialize checks the data, then the
 * inventory and its resources, then the spreadsheet load. The first failure becomes a rejected
 * promise, and the steps after it are skipped. Each building's change events are raised again as
 * this catalog's PropertyChanged, with the sender's id as the property name.
 */
using System;
using Selrolor.Playlive;
using System.Collections.Generic;
using System.ComponentModel;

using RSG;

using Selrolor.Zombicide.Backend.Buildings;
using Selrolor.Zombicide.Backend.Buildings.Levels;
using Selrolor.Zombicide.Loading.Spreadsheets;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Buildings
{
    public class BackendBuildingsCatalog : BackendCatalogGeneric<IBackendBuilding>, IBackendBuildingsCatalog
    {

        private const string FILE_LABEL_FOR_SPREADSHEET = "db_buildings";

        private readonly BackendData backendData;
        private readonly SortedList<string, IBackendBuilding> items = new SortedList<string, IBackendBuilding> ();

        public bool IsInitialized { get; private set; }

        public BackendBuildingsCatalog(BackendData backendData)
        {
            this.backendData = backendData;
        }

        protected override SortedList<string, IBackendBuilding> GetItems()
        {
            return items;
        }

        /// <summary>
        /// Initialize can be called again, since it resets IsInitialized and clears items first. A
        /// failed reload therefore leaves the catalog empty and uninitialized.
        /// </summary>
        public IPromise Initialize()
        {
            IPromise promise = null;
            IEnumerable<IDictionary<string,object>> resources = null;

            IsInitialized = false;
            items.Clear ();

            if (promise == null && backendData == null) {
                promise = RSG.Promise.Rejected (new InvalidOperationException("DB is not defined"));
            }
            if (promise == null) {
                if (backendData.Inventory == null || backendData.Inventory.Resources == null) {
                    promise = RSG.Promise.Rejected (new InvalidOperationException("Resources service is not defined"));
                }
            }

            if (promise == null) {
                try {
                    resources = SpreadsheetsHelper.LoadDictionariesSpreadsheet(FILE_LABEL_FOR_SPREADSHEET);
                } catch (Exception e) {
                    promise = RSG.Promise.Rejected (e);
                }
            }

            if (promise == null) {
                // A duplicate id makes SortedList.Add throw. The loop is outside the try, so that
                // exception leaves Initialize directly instead of becoming a rejection.
                foreach(var serverResource in resources) {
					var item = new BackendBuilding(serverResource, this, backendData);
					item.PropertyChanged += OnPropertyChanged;
					items.Add(item.Id, item);
                }
                promise = RSG.Promise.Resolved();
            }

			// These handlers only set the flag or log the error. The caller gets the same promise
			// and handles its outcome separately.
			promise.Then (() => 
				{
					IsInitialized = true;
				},
				(Exception e) => 
				{
					UnityEngine.Debug.LogError(String.Format("[DB][Buildings] Loading of {0} failed with Error = {1}", this, e));
				});
                
            return promise;
        }

		#region INotifyPropertyChanged implementation

		public event PropertyChangedEventHandler PropertyChanged;

		private void NotifyPropertyChanged(String propertyName = "")
		{
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Passing the sender's id lets listeners tell which building changed.
			NotifyPropertyChanged(Selrolor.Zombicide.Backend.BackendId.GetObjectId(sender));
		}

		#endregion

        /// <summary>
        /// This text appears in the load-failure log above, and falls back to "{}" without data or
        /// inventory.
        /// </summary>
        public override string ToString()
        {
            return backendData != null && backendData.Inventory != null ? backendData.Inventory.ToString () : "{}";
        }
    }
}
