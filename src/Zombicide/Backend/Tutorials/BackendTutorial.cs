/*
 * Holds each tutorial step's state in memory, keyed by step id, and persists the whole map as
 * strings under "steps_states" in a file storage created for the profile. Initialize must succeed
 * before the other members act: until then GetStepState returns Undefined and SetStepState does
 * nothing. Each real state change rewrites the full map to storage without waiting for it and
 * raises PropertyChanged with the step id. A failed save is passed to the project restarter.
 */
using Selrolor.Zombicide.Backend.Profiles;
using Selrolor.Zombicide.Backend.Storages;
using Selrolor.Zombicide.Backend.Times;
using Selrolor.Zombicide.Backend.Types;
using RSG;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Selrolor.Zombicide.Tutorial;

namespace Selrolor.Zombicide.Backend.Tutorials
{
    public class BackendTutorial : BackendId, IBackendTutorial
    {
        /// <summary>
        /// These texts are the stored form of step states, and the two converters below map them
        /// both ways; any text or enum value outside this set maps to "undefined" or Undefined.
        /// </summary>
        private const String STATE_UNDEFINED_TEXT = "undefined";
        private const String STATE_STARTED_TEXT = "started";
        private const String STATE_FINISHED_TEXT = "finished";
        private const String STATE_SKIPPED_TEXT = "skipped";
        private readonly IBackendProfile profile;
        private readonly Dictionary<String, BackendTutorialStepStates> stepsStates = new Dictionary<string, BackendTutorialStepStates>();
        private IBackendFileStorage storage;
        private readonly IBackendTime time;

        private static String ConvertStepStateToString(BackendTutorialStepStates state)
        {
            switch (state) 
            {
                case BackendTutorialStepStates.Started:
                    return STATE_STARTED_TEXT;
                case BackendTutorialStepStates.Finished:
                    return STATE_FINISHED_TEXT;
                case BackendTutorialStepStates.Skipped:
                    return STATE_SKIPPED_TEXT;
                default:
                    return STATE_UNDEFINED_TEXT;
            }
        }

        private static BackendTutorialStepStates ConvertStringToStepState(String text)
        {
            switch (text)
            {
                case STATE_STARTED_TEXT:
                    return BackendTutorialStepStates.Started;
                case STATE_FINISHED_TEXT:
                    return BackendTutorialStepStates.Finished;
                case STATE_SKIPPED_TEXT:
                    return BackendTutorialStepStates.Skipped;
                default:
                    return BackendTutorialStepStates.Undefined;
            }
        }

        /// <summary>
        /// A null map converts to an empty dictionary, so saving never passes null to storage.
        /// </summary>
        private static Dictionary<string, string> ConvertStepsStatesToDictionary(Dictionary<string, BackendTutorialStepStates> stepsStates)
        {
            return (stepsStates != null) ? stepsStates.ToDictionary(kv => kv.Key, kv => ConvertStepStateToString(kv.Value)) : new Dictionary<String, String>();
        }

        private static Dictionary<string, BackendTutorialStepStates> ConvertDictionaryToStepsStates(Dictionary<string, string> dictionary)
        {
            return (dictionary != null) ? dictionary.ToDictionary(kv => kv.Key, kv => ConvertStringToStepState(kv.Value)) : new Dictionary<String, BackendTutorialStepStates>();
        }

        private void SaveStates()
        {
            Dictionary<String, String> dictionary = ConvertStepsStatesToDictionary(stepsStates);

            // Success is ignored. A rejected save is handed to ProjectRestarter.RequestRestart,
            // and the caller of SetStepState is not told.
            storage.UpdateProperties("steps_states", dictionary).Done(() => { }, Loading.ProjectRestarter.RequestRestart);
        }

        #region IBackendTutorial Implementation
        public BackendTutorialStepStates GetStepState(String stepId)
        {
            if (String.IsNullOrEmpty(stepId) == true)
            {
                return BackendTutorialStepStates.Undefined;
            }

            if (IsInitialized == false)
            {
                return BackendTutorialStepStates.Undefined;
            }

            // Step ids that were never stored read as Undefined.
            return stepsStates.GetValueSafely(stepId, BackendTutorialStepStates.Undefined);
        }

        public void SetStepState(String stepId, BackendTutorialStepStates stageState)
        {
            if (String.IsNullOrEmpty(stepId) == true)
            {
                return;
            }

            // Undefined cannot be written, so this method can never reset a step back to
            // Undefined.
            if (stageState == BackendTutorialStepStates.Undefined)
            {
                return;
            }

            if (IsInitialized == false)
            {
                return;
            }

            BackendTutorialStepStates oldStageState = GetStepState(stepId);

            // An unchanged state skips both the save and the notification.
            if (stageState == oldStageState)
            {
                return;
            }

            // The in-memory state changes, and the event is raised, as soon as the save is
            // started, not when it completes.
            stepsStates[stepId] = stageState;

            SaveStates();

            NotifyPropertyChanged(stepId);
        }
        #endregion

        #region IInitializable Implementation
        public Boolean IsInitialized { get; private set; }

        /// <summary>
        /// Resets IsInitialized and storage, then runs the checks in order; each one acts only
        /// while no promise has been chosen yet. A missing profile gives a rejected promise.
        /// </summary>
        public IPromise Initialize()
        {
            IPromise promise = null;

            IsInitialized = false;

            storage = null;

            if (promise == null)
            {
                if (profile == null)
                {
                    promise = Promise.Rejected(new System.InvalidOperationException("Profile is not defined"));
                }
            }

            if (promise == null)
            {
                // A new storage named "Tutorial" is built on each call and must initialize before
                // its properties are read.
                storage = new BackendRemoteDependentFileStorage(profile, "Tutorial", null);

                promise = storage.Initialize().Then(() =>
                {
                    Dictionary<String, String> dictionary = storage.Properties.GetStringsDictionarySafely("steps_states");
                    Dictionary<String, BackendTutorialStepStates> dictionaryStates = ConvertDictionaryToStepsStates(dictionary);

                    // Loaded states are merged into the existing map, which is not cleared, so ids
                    // absent from storage keep their in-memory values.
                    foreach (var state in dictionaryStates)
                    {
                        stepsStates[state.Key] = state.Value;
                    }
                });
            }

            // IsInitialized becomes true only on success and failures are logged. The promise
            // returned is the original one, so callers see the rejection too.
            promise.Then(() =>
            {
                IsInitialized = true;
            }
            , (e) =>
            {
                UnityEngine.Debug.LogError("[DB][Tutorials] Initializing of " + this + " failed with Error = " + e);
            });

            return promise;
        }
        #endregion

        public BackendTutorial(IBackendProfile profile, IBackendTime time) : base(profile)
        {
            this.profile = profile;
            this.time = time;
        }

        #region INotifyPropertyChanged implemetation
        public event PropertyChangedEventHandler PropertyChanged;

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
