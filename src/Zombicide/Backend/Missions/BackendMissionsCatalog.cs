/*
 * Builds the catalog of missions from backend resources when Initialize is called. The constructor
 * only stores its inputs. Initialize clears the list and creates a scavenge or story mission for
 * each resource whose label marks it as a mission, then stores the missions sorted by id. Each
 * mission's change events are raised again on the catalog, with the mission's id as the property
 * name.
 */
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;
using RSG;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Selrolor.Playlive;
using Selrolor.Zombicide.Backend.Inventories;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.Missions
{
    public class BackendMissionsCatalog : BackendCatalog<IBackendMission>, IBackendMissionsCatalog
    {
        /// <summary>
        /// Keyed by mission id, so the base catalog sees the missions ordered by id.
        /// </summary>
        private readonly SortedList<string, IBackendMission> items = new SortedList<string, IBackendMission>();

        private BackendData backendData;
        private IBackendInventory inventory;
        private IEnumerable<BaseResource> sources;

        public BackendMissionsCatalog(IEnumerable<BaseResource> sources, IBackendInventory inventory, BackendData backendData)
        {
            this.sources = sources;
            this.backendData = backendData;
            this.inventory = inventory;
        }

        /// <summary>
        /// Reports which mission changed by giving its id as the property name.
        /// </summary>
        void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(BackendId.GetObjectId(sender));
        }

        protected override SortedList<string, IBackendMission> GetItems()
        {
            return items;
        }

        #region IInitializable

        public bool IsInitialized { get; private set; }

        public IPromise Initialize()
        {
            // Clearing first lets Initialize run again without keeping entries from an earlier
            // run.
            items.Clear();

            if (sources != null)
            {
                foreach (var baseResource in sources)
                {
                    // Resources with no label, or a label without the "ms_" start, are skipped.
                    if (baseResource.Label != null && baseResource.Label.StartsWith("ms"+"_"))
                    {
                        var prefix = BackendHelpers.GetSecondPartOfString(baseResource.Label, "_");

                        IBackendMission item = null;

                        // Only an exact "scavenge" part creates a scavenge mission; any other
                        // value creates a story mission.
                        if (string.Equals(prefix, "scavenge"))
                        {
                            item = new BackendMissionScavenge(baseResource, this, inventory, backendData);
                        }
                        else
                        {
                            item = new BackendMissionStory(baseResource, this, inventory, backendData);
                        }

                        item.PropertyChanged += OnPropertyChanged;
                        // SortedList.Add throws if two resources produce the same mission id.
                        items.Add(item.Id, item);
                    }
                }
            }

            // The missions are built synchronously before this line, so the list is complete when
            // Initialize returns. IsInitialized is set once the returned promise resolves.
            return Promise.Resolved().Then(() =>
            {
                IsInitialized = true;
            }, e =>
            {
                Debug.LogError($"[DB][Missions] Loading missions failed with Error = {e}");
            });
        }

        #endregion

        #region INotifyPropertyChanged 

        public event PropertyChangedEventHandler PropertyChanged;

        void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
