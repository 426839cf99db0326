/*
 * Sells instant healing for one patient, or for every patient when built without one. The price
 * comes from the remaining healing seconds of the covered patients, passed with the hospital's
 * speedup settings to the combined speedup price helper. Buying removes that price from the
 * inventory directly and then heals the same patients in the hospital. Every hospital change is
 * raised again as a change of this object, so listeners re-read its price and state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RSG;
using Selrolor.Zombicide.Backend.Hospitals.Patients;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Hospitals
{
    public class BackendHospitalInstantHeal : BackendId, IBackendHospitalInstantHeal
    {
        #region Fields

        private const string ID_FOR_ALL_PATIENTS = "instant_heal";

        private readonly BackendHospitalPatient patient;

        private readonly BackendHospital parent;

        private readonly IBackendInventory inventory;

        private readonly BackendHospitalSpeedupSettings speedupSettings;

        #endregion

        #region Constructors

        public BackendHospitalInstantHeal(BackendHospitalPatient patient, BackendHospital parent, IBackendInventory inventory, BackendHospitalSpeedupSettings speedupSettings)
            : base(patient != null ? GetObjectPath(patient, ID_FOR_ALL_PATIENTS) : GetObjectPath(parent, ID_FOR_ALL_PATIENTS))
        {
            this.patient = patient;
            this.parent = parent;
            this.inventory = inventory;
            this.speedupSettings = speedupSettings;

            if (parent != null)
            {
                // Hospital changes are raised again as this object's changes.
                parent.PropertyChanged += OnHospitalPropertyChanged;
            }
        }

        #endregion

        #region IBuyable

        public IPromise<IBackendInventoryChanges> Buy(TradeMode mode = TradeMode.Regular)
        {
            // A missing hospital or inventory, a missing speedup price or no patients to heal
            // rejects the purchase before the inventory is touched.
            if (parent == null || inventory == null || GetBuyState().Status != TradeStatus.Pending)
            {
                return Promise<IBackendInventoryChanges>.Rejected(new InvalidOperationException(string.Format("{0} is not available", this)));
            }

            // The patient list and the price are taken once and reused, so the heal covers exactly
            // the patients that were paid for.
            IList<BackendHospitalPatient> healedPatients = parent.GetInstantHealPatients(patient);
            Dictionary<string, uint> price = GetServerPrice(healedPatients);
            IBackendInventoryChanges changes = null;
            return inventory.DirectModification.RemoveFromInventory(price)
                .Then(r =>
                {
                    changes = r;
                    // Healing runs only after the inventory removal resolves. If the removal
                    // rejects, no patient is healed.
                    return parent.Heal(healedPatients);
                })
                .Then(() => Promise<IBackendInventoryChanges>.Resolved(changes));
        }

        public IPrice GetBuyPrice(TradeMode mode = TradeMode.Regular)
        {
            // Without a base speedup price, instant healing is not on sale, and the price is null.
            if (parent == null || speedupSettings.BaseSpeedupPrice == null)
            {
                return null;
            }
            return new BackendPrice(GetServerPrice(parent.GetInstantHealPatients(patient)));
        }

        public TradePossibilityState GetBuyPossibilityState(TradeMode mode = TradeMode.Regular)
        {
            IPrice price = GetBuyPrice(mode);
            // The mode is only passed on to GetBuyPrice; the price itself does not depend on it.
            return price != null && GetBuyState().Status == TradeStatus.Pending ? TradePossibilityState.FromBuyPrice(price) : TradePossibilityState.unavailable;
        }

        public TradeState GetBuyState()
        {
            if (parent == null || speedupSettings.BaseSpeedupPrice == null)
            {
                return TradeState.unavailable;
            }

            IList<BackendHospitalPatient> healedPatients = parent.GetInstantHealPatients(patient);
            if (healedPatients.Count == 0)
            {
                return new TradeState(TradeStatus.Unavailable, Id);
            }
            // The pending state carries the longest remaining time of the covered patients; times
            // of 300 and 5400 seconds give 5400.
            return new TradeState(TradeStatus.Pending, Id, healedPatients.Max(healedPatient => parent.GetRemainingHealingDuration(healedPatient)));
        }

        #endregion

        private Dictionary<string, uint> GetServerPrice(IList<BackendHospitalPatient> healedPatients)
        {
            // A waiting patient adds its full healing duration, and a patient in a slot adds the
            // time left until release.
            List<int> remainTimes = healedPatients.Select(healedPatient => parent.GetRemainingHealingDuration(healedPatient)).ToList();
            IDictionary<string, object> price = BackendTradeHelpers.CalculateUpgradeSpeedupCombinedPriceSafely(speedupSettings.BaseSpeedupPrice, speedupSettings.Factors, remainTimes);
            var result = new Dictionary<string, uint>();
            if (price != null)
            {
                foreach (KeyValuePair<string, object> kv in price)
                {
                    // Each currency amount is converted to uint. A null price from the helper
                    // gives an empty dictionary.
                    result[kv.Key] = BackendHelpers.ConvertToUIntSafely(kv.Value);
                }
            }
            return result;
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnHospitalPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(string.Empty));
            }
        }

        #endregion
    }
}
