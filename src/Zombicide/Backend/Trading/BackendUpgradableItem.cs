/*
 * Exposes an item's ordered list of updates as a current update and a next update, found by
 * scanning the list backwards. The scan stops at an entry whose buy status is Done or Blocked, or,
 * when an override id is given, at the entry with that Id. Price, possibility, state and Update
 * all delegate to the next update, and fall back to null, unavailable or a rejected promise when
 * there is none. The item listens to the next update's PropertyChanged, reruns the scan on any
 * change and then raises its own PropertyChanged with an empty name.
 */
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Profiles;
using Selrolor.Zombicide.Backend.Resources;
using Selrolor.Zombicide.Backend.Trading;
using Selrolor.Zombicide.Backend.Types;
using RSG;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Selrolor.Zombicide.Backend.Trading
{
    public class BackendUpgradableItem<T> : IUpdatable<T>
        where T : class, IUpdate
    {
        #region Properties (For Interfaces Implementation)
        /// <summary>
        /// Never null after construction, because the constructor substitutes an empty list.
        /// </summary>
        private readonly IList<T> allUpdates;
        private T currentUpdate;
        private T nextUpdate;
        #endregion

        #region ITradable Impplementation
        /// <summary>
        /// The item's Id is the current update's Id, or null when the list is empty.
        /// </summary>
        public String Id
        {
            get
            {
                return (currentUpdate != null) ? currentUpdate.Id : null;
            }
        }

        public IList<T> AllUpdates
        {
            get
            {
                return allUpdates;
            }
        }

        public T CurrentUpdate
        {
            get
            {
                return currentUpdate;
            }
        }

        public T NextUpdate
        {
            get
            {
                return nextUpdate;
            }
        }

        public IPrice GetUpdatePrice(TradeMode mode)
        {
            return (nextUpdate != null) ? nextUpdate.GetBuyPrice(mode) : null;
        }

        public TradePossibilityState GetUpdatePossibilityState(TradeMode mode)
        {
            TradePossibilityState result = TradePossibilityState.FromUpdatePrice(GetUpdatePrice(mode));
            // Requirements are always checked in TradeMode.Regular, whatever mode was passed; with
            // no next update this is false.
            result.IsSatisfiesRequirements = (nextUpdate != null) ? nextUpdate.GetBuyPossibilityState(TradeMode.Regular).IsSatisfiesRequirements : false;

            return result;
        }

        public TradeState GetUpdateState()
        {
            return (nextUpdate != null) ? nextUpdate.GetBuyState() : TradeState.unavailable;
        }

        public IPromise<IBackendInventoryChanges> Update(TradeMode mode)
        {
            // With no next update, the returned promise is already rejected, with an "Update not
            // defined" message labelled by this item.
            return (nextUpdate != null) ? nextUpdate.Buy(mode) : Promise<IBackendInventoryChanges>.Rejected(new Exception(BackendTradeAssertsMessages.GetUpdateNotDefinedMsg(this)));
        }
        #endregion

        public BackendUpgradableItem(IList<T> allUpdates) : this(allUpdates, null)
        {
        }

        public BackendUpgradableItem(IList<T> allUpdates, String currentUpdateIdOverride)
        {
            this.allUpdates = (allUpdates != null) ? allUpdates : new List<T>();

            Reinitialize(currentUpdateIdOverride);
        }

        /// <summary>
        /// Rescans with no override, so after any change to the next update the position comes from
        /// buy statuses even if an id override was used at construction.
        /// </summary>
        private void OnNextUpdatePropertyChanged(System.Object sender, PropertyChangedEventArgs e)
        {
            Reinitialize(null);

            NotifyPropertyChanged();
        }

        /// <summary>
        /// Unsubscribes from the old next update first, so that only the update chosen by this scan
        /// can trigger a rescan.
        /// </summary>
        private void Reinitialize(String currentUpdateIdOverride)
        {
            if (nextUpdate != null)
            {
                nextUpdate.PropertyChanged -= OnNextUpdatePropertyChanged;
            }

            nextUpdate = null;
            currentUpdate = null;

            Boolean isOverride = String.IsNullOrEmpty(currentUpdateIdOverride) == false;

            if (allUpdates != null)
            {
                // The scan walks backwards, carrying the previous current entry into nextUpdate.
                // Example: for [A, B, C] with only A Done, the scan stops at A, so current is A
                // and next is B. If nothing matches, it ends at index 0 with the first entry
                // current and the second next; an empty list leaves both null.
                for (int i = allUpdates.Count - 1; i >= 0; --i)
                {
                    nextUpdate = currentUpdate;
                    currentUpdate = allUpdates[i];

                    if (isOverride == true)
                    {
                        if (String.Equals(currentUpdate.Id, currentUpdateIdOverride) == true)
                        {
                            break;
                        }
                    }
                    else
                    {
                        // A null entry counts as Unavailable, so the scan moves past it.
                        TradeStatus tradeStatus = (currentUpdate != null) ? currentUpdate.GetBuyState().Status : TradeStatus.Unavailable;

                        if (BackendTradeHelpers.IsInTradeStatus(tradeStatus, TradeStatus.Done, TradeStatus.Blocked) == true)
                        {
                            break;
                        }
                    }
                }
            }

            if (nextUpdate != null)
            {
                nextUpdate.PropertyChanged += OnNextUpdatePropertyChanged;
            }
        }

        #region INotifyPropertyChanged implemetation
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// An empty property name is passed when the whole item may have changed.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
