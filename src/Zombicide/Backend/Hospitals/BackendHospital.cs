/*
 * Tracks injured characters at the hospital building. It keeps damage per patient, a fixed set of
 * workers (each holding a patient and a release time), and a slot view over each worker. Damage
 * becomes healing time at SECONDS_PER_HEALING per point, divided by the level's healing rate.
 * RefreshState is the central step: it releases patients whose time has passed, fills the free
 * slots that the current level allows with waiting patients, pushes a new state to each patient
 * and raises change events. Public reads call UpdateState, which saves whenever a refresh changed
 * something. The state is kept in local storage as a list of patient dictionaries, and Initialize
 * rebuilds the hospital from it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RSG;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Hospitals.Levels;
using Selrolor.Zombicide.Backend.Hospitals.Patients;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.Hospitals
{
    public class BackendHospital : BackendId, IBackendHospital
    {
        #region Constants

        private const string BUILDING_ID = "bu_hospital";
        private const string STORAGE_KEY_FOR_HOSPITAL = "hospital";
        private const string STATE_KEY_FOR_CHARACTER = "character";
        private const string STATE_KEY_FOR_DAMAGE = "damage";
        private const string STATE_KEY_FOR_SLOT = "slot";
        private const string STATE_KEY_FOR_RELEASE_TIME = "release_time";
        /// <summary>
        /// At a healing rate of 1, each damage point takes one hour.
        /// </summary>
        private const double SECONDS_PER_HEALING = 60 * 60;

        #endregion

        #region Fields

        private readonly BackendData backendData;

        private readonly BackendHospitalSpeedupSettings speedupSettings;

        /// <summary>
        /// Patients in order of arrival; waiting patients get slots in this order.
        /// </summary>
        private readonly List<BackendHospitalPatient> patients = new List<BackendHospitalPatient>();

        /// <summary>
        /// Kept in step with patients: every add or release changes both collections.
        /// </summary>
        private readonly Dictionary<BackendHospitalPatient, int> damages = new Dictionary<BackendHospitalPatient, int>();

        /// <summary>
        /// The worker at index i serves slot number i + 1. A worker with a patient is a busy slot,
        /// and its ReleaseTime is when that patient is healed.
        /// </summary>
        private readonly List<BackendHospitalWorker> workers = new List<BackendHospitalWorker>();

        private readonly List<BackendHospitalSlot> slots = new List<BackendHospitalSlot>();

        /// <summary>
        /// Set while RefreshState runs, so a nested call (for example from a handler of
        /// patient.SetState that reads Patients) returns false instead of running again.
        /// </summary>
        private bool isUpdatingState;

        #endregion

        #region Constructors

        public BackendHospital(BackendData backendData)
            : base(BUILDING_ID)
        {
            this.backendData = backendData;

            IDictionary<string, object> source = null;
            // Missing backend data or a missing building leaves source null, and the level and
            // speedup settings are built from that null.
            IBackendBuilding building = backendData != null && backendData.Buildings != null ? backendData.Buildings.GetItemSafely(BUILDING_ID) : null;
            if (building != null)
            {
                source = building.Properties;
            }

            Level = new BackendHospitalLevelUpdatable(source, backendData != null ? backendData.Buildings : null);
            Level.PropertyChanged += OnLevelPropertyChanged;
            speedupSettings = new BackendHospitalSpeedupSettings(source);
            // Built without a patient, this instant heal covers every patient in the hospital.
            InstantHeal = new BackendHospitalInstantHeal(null, this, backendData != null ? backendData.Inventory : null, speedupSettings);

            // Slots and workers are created for the largest slot count of any level, so levels of
            // 2, 3 and 4 slots give 4 of each. The current level's SlotsCount limits which of them
            // take new patients.
            int slotsCount = Level.AllUpdates != null && Level.AllUpdates.Count > 0 ? Level.AllUpdates.Max(level => level.SlotsCount) : 0;
            for (int number = 1; number <= slotsCount; number++)
            {
                slots.Add(new BackendHospitalSlot(this, number));
                // A worker's release time is only read while the worker holds a patient.
                workers.Add(new BackendHospitalWorker(default(DateTime)));
            }
        }

        #endregion

        #region IBackendHospital

        public IBackendHospitalInstantHeal InstantHeal { get; private set; }

        public IBackendHospitalLevelUpdatable Level { get; private set; }

        public IList<IBackendHospitalPatient> Patients
        {
            get
            {
                UpdateState();
                // Returns a new list, so callers cannot change the internal one.
                return patients.Cast<IBackendHospitalPatient>().ToList();
            }
        }

        public IList<IBackendHospitalSlot> Slots
        {
            get { return slots.Cast<IBackendHospitalSlot>().ToList(); }
        }

        public IPromise AddPatients(IEnumerable<KeyValuePair<ICharacter, int>> addedPatients)
        {
            if (addedPatients == null)
            {
                return Promise.Rejected(new ArgumentNullException("addedPatients"));
            }

            foreach (KeyValuePair<ICharacter, int> addedPatient in addedPatients)
            {
                // Entries with a null character or with zero or negative damage are skipped.
                if (addedPatient.Key == null || addedPatient.Value <= 0)
                {
                    continue;
                }

                // Damage for a character who is already a patient is added to that patient; no
                // second patient is created.
                BackendHospitalPatient patient = GetPatient(addedPatient.Key.Id);
                if (patient == null)
                {
                    patient = new BackendHospitalPatient(addedPatient.Key, this, Inventory, speedupSettings);
                    patients.Add(patient);
                    damages[patient] = 0;
                }
                damages[patient] += addedPatient.Value;

                // A patient healing gets the time of the damage added
                BackendHospitalWorker worker = GetWorker(patient);
                if (worker != null)
                {
                    // For example, at a healing rate of 2, adding 3 damage moves the release time
                    // back by ceil(3 * 3600 / 2) = 5400 seconds.
                    worker.ReleaseTime = worker.ReleaseTime.AddSeconds(GetHealingDuration(addedPatient.Value));
                }
            }

            // Passing true forces change events even when no slot moved, and the state is always
            // saved.
            RefreshState(true);
            return SaveState();
        }

        public void UpdateState()
        {
            if (RefreshState(false))
            {
                // The save is not awaited; a failure is only logged.
                SaveState().Catch(e => Debug.LogError(string.Format("[DB][Hospital] Saving of {0} failed with Error = {1}", this, e)));
            }
        }

        #endregion

        #region IInitializable

        public bool IsInitialized { get; private set; }

        public IPromise Initialize()
        {
            IsInitialized = false;
            // Workers are emptied but keep their release times, which matter only once a patient
            // is assigned again.
            patients.Clear();
            damages.Clear();
            foreach (BackendHospitalWorker worker in workers)
            {
                worker.Patient = null;
            }

            var characters = backendData != null ? backendData.Characters as IDictionary<string, ICharacter> : null;
            IDictionary<string, object> storageProperties = Storage != null ? Storage.Properties : null;
            var patientsData = Inventories.BackendInventoryNoPlaylive.Normalize(BackendHelpers.GetObjectSafely(storageProperties, STORAGE_KEY_FOR_HOSPITAL)) as IList<object>;
            if (patientsData != null && characters != null)
            {
                foreach (IDictionary<string, object> patientData in patientsData.OfType<IDictionary<string, object>>())
                {
                    ICharacter character;
                    // Entries whose character id is missing or unknown are dropped, and the next
                    // save leaves them out.
                    if (!characters.TryGetValue(BackendHelpers.GetStringSafely(patientData, STATE_KEY_FOR_CHARACTER) ?? string.Empty, out character))
                    {
                        continue;
                    }

                    var patient = new BackendHospitalPatient(character, this, Inventory, speedupSettings);
                    patients.Add(patient);
                    damages[patient] = BackendHelpers.GetIntSafely(patientData, STATE_KEY_FOR_DAMAGE) ?? 0;

                    int slot = BackendHelpers.GetIntSafely(patientData, STATE_KEY_FOR_SLOT) ?? 0;
                    DateTime? releaseTime = ReadTime(BackendHelpers.GetObjectSafely(patientData, STATE_KEY_FOR_RELEASE_TIME));
                    // A patient without a valid slot or a readable release time loads as waiting,
                    // and RefreshState below can place it. If two entries name the same slot, the
                    // later entry takes the slot and the earlier patient becomes waiting.
                    if (slot >= 1 && slot <= workers.Count && releaseTime.HasValue)
                    {
                        workers[slot - 1].Patient = patient;
                        workers[slot - 1].ReleaseTime = releaseTime.Value;
                    }
                }
            }

            // Passing false means loading alone does not save. Events fire only if patients were
            // released or placed.
            RefreshState(false);
            IsInitialized = true;
            return Promise.Resolved();
        }

        #endregion

        #region Healing

        /// <summary>
        /// Returns seconds left. A patient in a slot gets the time until release, and a waiting
        /// patient gets the full duration for its damage. An unknown or null patient gets 0.
        /// </summary>
        public int GetRemainingHealingDuration(BackendHospitalPatient patient)
        {
            int damage;
            if (patient == null || !damages.TryGetValue(patient, out damage))
            {
                return 0;
            }

            BackendHospitalWorker worker = GetWorker(patient);
            if (worker == null)
            {
                return GetHealingDuration(damage);
            }
            // Rounded up and clamped to 0..int.MaxValue: a release 90.2 seconds ahead gives 91,
            // and a release in the past gives 0.
            double remaining = Math.Ceiling((worker.ReleaseTime - Now).TotalSeconds);
            return remaining <= 0 ? 0 : remaining >= int.MaxValue ? int.MaxValue : (int)remaining;
        }

        /// <summary>
        /// A null patient means all patients; a patient who is no longer in the hospital gives an
        /// empty list.
        /// </summary>
        public IList<BackendHospitalPatient> GetInstantHealPatients(BackendHospitalPatient patient)
        {
            UpdateState();
            return patient != null
                ? (patients.Contains(patient) ? new List<BackendHospitalPatient> { patient } : new List<BackendHospitalPatient>())
                : new List<BackendHospitalPatient>(patients);
        }

        public IPromise Heal(IEnumerable<BackendHospitalPatient> healedPatients)
        {
            // The argument is copied first, because Release removes entries from patients and the
            // argument may be backed by that list.
            foreach (BackendHospitalPatient patient in healedPatients.ToArray())
            {
                Release(patient);
            }
            RefreshState(true);
            return SaveState();
        }

        public IBackendHospitalPatient GetSlotPatient(int number)
        {
            UpdateState();
            // Numbers outside 1..workers.Count give null.
            return number >= 1 && number <= workers.Count ? workers[number - 1].Patient : null;
        }

        #endregion

        #region Helpers

        private DateTime Now
        {
            // Uses the backend clock when one exists, and BackendNoPlaylive.Now otherwise.
            get { return backendData != null && backendData.Time != null ? backendData.Time.Now : BackendNoPlaylive.Now; }
        }

        private Inventories.IBackendInventory Inventory
        {
            get { return backendData != null ? backendData.Inventory : null; }
        }

        private IBackendKeyValueStorageGeneric Storage
        {
            get { return backendData != null && backendData.Storages != null ? backendData.Storages.LocalStorage : null; }
        }

        // A JSON reader may give a saved time as a DateTime or as its ISO 8601 text.
        private static DateTime? ReadTime(object value)
        {
            if (value is DateTime)
            {
                // Both branches convert to UTC, the same form that SaveState writes.
                return ((DateTime)value).ToUniversalTime();
            }

            DateTime time;
            // RoundtripKind keeps the Z or offset of the "o" text that SaveState writes. Text that
            // cannot be parsed gives null.
            return value != null && DateTime.TryParse(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture),
                System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.RoundtripKind, out time)
                ? time.ToUniversalTime()
                : (DateTime?)null;
        }

        private int GetHealingDuration(int damage)
        {
            // A healing rate of 0 or less never heals, and the duration becomes int.MaxValue.
            int healingRate = Level != null ? Level.HealingRate : 0;
            if (healingRate <= 0)
            {
                return int.MaxValue;
            }
            // For example, 5 damage at a rate of 3 gives ceil(5 * 3600 / 3) = 6000 seconds.
            // Results beyond the int range are clamped.
            double duration = Math.Ceiling(damage * SECONDS_PER_HEALING / healingRate);
            return duration >= int.MaxValue ? int.MaxValue : (int)duration;
        }

        private BackendHospitalPatient GetPatient(string characterId)
        {
            // Matches by character id, not by object reference.
            return patients.FirstOrDefault(patient => patient.Character != null && string.Equals(patient.Character.Id, characterId));
        }

        private BackendHospitalWorker GetWorker(BackendHospitalPatient patient)
        {
            // Matches by reference; a waiting patient gives null.
            return workers.FirstOrDefault(worker => ReferenceEquals(worker.Patient, patient));
        }

        private void Release(BackendHospitalPatient patient)
        {
            BackendHospitalWorker worker = GetWorker(patient);
            if (worker != null)
            {
                worker.Patient = null;
            }
            patients.Remove(patient);
            damages.Remove(patient);
            // The released patient is set to healthy, because RefreshState no longer sends it
            // states.
            patient.SetState(new BackendHospitalPatientState { Status = BackendHospitalPatientSatus.Healthy });
        }

        /// <summary>
        /// Returns whether anything changed, including the isChanged passed in. A nested call
        /// returns false and does no work.
        /// </summary>
        private bool RefreshState(bool isChanged)
        {
            if (isUpdatingState)
            {
                return false;
            }
            isUpdatingState = true;
            try
            {
                DateTime now = Now;

                // Patients healed leave
                foreach (BackendHospitalWorker worker in workers.Where(worker => !worker.IsEmpty && worker.ReleaseTime <= now).ToArray())
                {
                    Release(worker.Patient);
                    isChanged = true;
                }

                // Waiting patients take the free slots
                int slotsCount = Level != null ? Level.SlotsCount : 0;
                // Only the first SlotsCount workers take new patients. After the slot count drops,
                // higher slots still finish their patients but take no new ones.
                for (int i = 0; i < workers.Count && i < slotsCount; i++)
                {
                    if (!workers[i].IsEmpty)
                    {
                        continue;
                    }
                    // The first patient in arrival order without a slot is placed. Its release
                    // time is now plus the full duration for its damage.
                    BackendHospitalPatient waiting = patients.FirstOrDefault(patient => GetWorker(patient) == null);
                    if (waiting == null)
                    {
                        break;
                    }
                    workers[i].Patient = waiting;
                    workers[i].ReleaseTime = now.AddSeconds(GetHealingDuration(damages[waiting]));
                    isChanged = true;
                }

                // Every remaining patient gets a new state on each refresh, even when nothing
                // changed.
                foreach (BackendHospitalPatient patient in patients)
                {
                    bool isHealing = GetWorker(patient) != null;
                    patient.SetState(new BackendHospitalPatientState
                    {
                        Damage = damages[patient],
                        HealingDuration = GetRemainingHealingDuration(patient),
                        Status = isHealing ? BackendHospitalPatientSatus.Healing : BackendHospitalPatientSatus.Waiting
                    });
                }
            }
            finally
            {
                isUpdatingState = false;
            }

            // Events are raised after the guard is reset, so handlers can call back into the
            // hospital and run a normal refresh.
            if (isChanged)
            {
                foreach (BackendHospitalSlot slot in slots)
                {
                    slot.NotifyPropertyChanged();
                }
                NotifyPropertyChanged();
            }
            return isChanged;
        }

        /// <summary>
        /// Each saved entry holds a character id and damage, plus a slot number and release time if
        /// the patient is in a slot. The whole list replaces the hospital key in local storage.
        /// </summary>
        private IPromise SaveState()
        {
            if (Storage == null)
            {
                return Promise.Rejected(new InvalidOperationException("Local storage is not defined"));
            }

            var patientsData = new List<object>();
            foreach (BackendHospitalPatient patient in patients)
            {
                // Integers are written as long values.
                var patientData = new Dictionary<string, object>
                {
                    { STATE_KEY_FOR_CHARACTER, patient.Character.Id },
                    { STATE_KEY_FOR_DAMAGE, (long)damages[patient] }
                };
                BackendHospitalWorker worker = GetWorker(patient);
                if (worker != null)
                {
                    patientData[STATE_KEY_FOR_SLOT] = (long)(workers.IndexOf(worker) + 1);
                    // The "o" format keeps full precision and the UTC marker, so ReadTime can
                    // parse the value back.
                    patientData[STATE_KEY_FOR_RELEASE_TIME] = worker.ReleaseTime.ToUniversalTime().ToString("o", System.Globalization.CultureInfo.InvariantCulture);
                }
                patientsData.Add(patientData);
            }
            return Storage.UpdateProperties(new Dictionary<string, object> { { STORAGE_KEY_FOR_HOSPITAL, patientsData } });
        }

        private void OnLevelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A level change can alter the slot count and the healing rate, so slots are filled
            // again at once. Release times that are already set are not recalculated.
            UpdateState();
        }

        #endregion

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
    }
}
