/*
 * Presents a character's level track as one level that can be bought. It holds every level update
 * listed in the source, picks the current one and the one after it, and delegates identity, stats,
 * price and buying to those two. It re-evaluates the pair whenever either of them raises
 * PropertyChanged, and then raises its own PropertyChanged with an empty name. A level id given in
 * the character's parameters can force the current level at construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.Backend
{
    public class BackendCharacterLevelUpdatable : ICharacterLevelUpdatable
    {
        #region Fields

        private const string FIELD_KEY_FOR_LEVELS = "levels";
        private const string PARAMETERS_KEY_FOR_LEVEL_OVERRIDE = "level";

        /// <summary>
        /// Level updates in the order the source lists them. An entry is skipped when its label
        /// matches no resource in the backend manager's data.
        /// </summary>
        private readonly ICharacterLevelUpdate[] allUpdates;

        /// <summary>
        /// Highest level found held, or the level forced by the override. It is null only when
        /// there are no updates.
        /// </summary>
        private ICharacterLevelUpdate currentUpdate;

        /// <summary>
        /// Level right after currentUpdate in allUpdates. It is null at the last level, which makes
        /// price, state and Update report that no level is available.
        /// </summary>
        private ICharacterLevelUpdate nextUpdate;

        #endregion

        #region Constructors

        public BackendCharacterLevelUpdatable(IDictionary<string, object> source, BackendData backendData)
        {
            IList<IDictionary<string, object>> providedUpdates = BackendHelpers.GetDictionariesListSafely(source, FIELD_KEY_FOR_LEVELS);
            var updates = new List<ICharacterLevelUpdate>();
            if (providedUpdates != null)
            {
                foreach (IDictionary<string, object> updateData in providedUpdates)
                {
                    var itemLabel = BackendHelpers.GetStringSafely(updateData, "label");
                    // The descriptor is looked up in the resources of the global backend manager,
                    // not in the backendData argument.
                    var itemDescriptor = BackendHelpers.GetValueSafely(Singleton<BackendManager>.Instance.Data.Resources, itemLabel ?? string.Empty, null);
                    if (updateData != null && itemDescriptor != null)
                    {
                        updates.Add(new BackendCharacterLevelUpdate(updateData, itemDescriptor, backendData));
                    }
                }
            }
            allUpdates = updates.ToArray();

            var parameters = Parameters.GetCharacterProgress(BackendHelpers.GetStringSafely(source, "label"));
            // The override applies only here. Later re-evaluations pass null and go by buy state.
            ReinitializeUpdatesState(BackendHelpers.GetStringSafely(parameters, PARAMETERS_KEY_FOR_LEVEL_OVERRIDE));
        }

        #endregion

        #region ICharacterLevelUpdatable

        public string Id
        {
            // The entity members below all reflect the current level and give null or 0 when there
            // is none.
            get { return currentUpdate != null ? currentUpdate.Id : null; }
        }

        public IDictionary<string, object> Properties
        {
            get { return currentUpdate != null ? currentUpdate.Properties : null; }
        }

        public int Number
        {
            get { return currentUpdate != null ? currentUpdate.Number : 0; }
        }

        public ICharacterLevelStats Stats
        {
            get { return currentUpdate != null ? currentUpdate.Stats : null; }
        }

        public IList<ICharacterLevelUpdate> AllUpdates
        {
            get { return allUpdates; }
        }

        public ICharacterLevelUpdate CurrentUpdate
        {
            get { return currentUpdate; }
        }

        public ICharacterLevelUpdate NextUpdate
        {
            get { return nextUpdate; }
        }

        public IPrice GetUpdatePrice(TradeMode mode = TradeMode.Regular)
        {
            return nextUpdate != null ? nextUpdate.GetBuyPrice(mode) : null;
        }

        public TradeState GetUpdateState()
        {
            return nextUpdate != null ? nextUpdate.GetBuyState() : TradeState.unavailable;
        }

        public TradePossibilityState GetUpdatePossibilityState(TradeMode mode = TradeMode.Regular)
        {
            return nextUpdate != null ? nextUpdate.GetBuyPossibilityState(mode) : TradePossibilityState.unavailable;
        }

        public RSG.IPromise<IBackendInventoryChanges> Update(TradeMode mode = TradeMode.Regular)
        {
            // At the last level there is nothing to buy, so the promise is rejected instead of
            // buying.
            return nextUpdate != null
                ? nextUpdate.Buy(mode)
                : RSG.Promise<IBackendInventoryChanges>.Rejected(new Exception(BackendTradeAssertsMessages.GetUpdateNotDefinedMsg(this)));
        }

        #endregion

        private void OnUpdatePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A change to either watched level may mean one was bought or lost, so the pair is
            // chosen again before listeners hear of it.
            ReinitializeUpdatesState(null);
            NotifyPropertyChanged();
        }

        /// <summary>
        /// Walks the updates from last to first, shifting the previous current into next, and stops
        /// at the override id or at the first level whose buy status is Done or Blocked. Example:
        /// with [L1, L2, L3] and only L2 Done, the walk stops at current L2 and next L3. If nothing
        /// matches, the walk ends at current L1 and next L2. The handlers on the old pair are
        /// removed first, so a level leaving the pair no longer triggers a re-evaluation.
        /// </summary>
        private void ReinitializeUpdatesState(string currentUpdateIdOverride)
        {
            if (currentUpdate != null)
            {
                currentUpdate.PropertyChanged -= OnUpdatePropertyChanged;
            }
            if (nextUpdate != null)
            {
                nextUpdate.PropertyChanged -= OnUpdatePropertyChanged;
            }

            nextUpdate = null;
            currentUpdate = null;

            bool useOverride = !string.IsNullOrEmpty(currentUpdateIdOverride);
            for (int i = allUpdates.Length - 1; i >= 0; i--)
            {
                nextUpdate = currentUpdate;
                currentUpdate = allUpdates[i];

                if (useOverride)
                {
                    if (string.Equals(currentUpdate.Id, currentUpdateIdOverride))
                    {
                        break;
                    }
                }
                else
                {
                    // Blocked counts as held, just like Done.
                    TradeStatus status = currentUpdate.GetBuyState().Status;
                    if (status == TradeStatus.Done || status == TradeStatus.Blocked)
                    {
                        break;
                    }
                }
            }

            // Held levels and the next one tell when the level changes (a level lost or bought)
            if (currentUpdate != null)
            {
                currentUpdate.PropertyChanged += OnUpdatePropertyChanged;
            }
            if (nextUpdate != null)
            {
                nextUpdate.PropertyChanged += OnUpdatePropertyChanged;
            }
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        public override string ToString()
        {
            return string.Format("{{{0}}}", Id);
        }
    }
}
