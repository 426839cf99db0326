/*
 * Builds the game's backend data in a fixed chain of promise stages. The low-level services come
 * first: resources, time, purchases, the player profile, parameters, storages and inventory. Then
 * every high-level catalog and service is constructed, then initialized, then normalized. Each
 * stage fills fields of the shared BackendData that later stages read, so the order inside each
 * Promise.Sequence is a dependency order. After each stage a marker step records which stage
 * finished, and InitializationProgress turns that into a fraction held below one until the whole
 * chain resolves; a rejection in any stage stops every later stage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Selrolor.Playlive.Logging;
using Selrolor.Playlive.Utils;
using RSG;
using Selrolor.Zombicide.Backend.Storages;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;
using Logger = Selrolor.Playlive.Logging.Logger;

namespace Selrolor.Zombicide.Backend
{
    public sealed class BackendInitializer : ITrackableInitializable
    {
        private readonly BackendData backendData;

        /// <summary>
        /// Stages in the order they complete; the integer value of each member drives the progress
        /// fraction, so inserting or reordering members shifts every reported percentage.
        /// </summary>
        private enum InitializationSteps
        {
            LowLevelEntitiesResources,
            LowLevelEntitiesTimeServices,
            LowLevelEntitiesIAPServices,
            LowLevelEntitiesProfilesAndRelations,
            LowLevelEntitiesParameters,
            LowLevelEntitiesStorages,
            LowLevelEntitiesInventory,

            CreationHighLevelEntities,

            HighLevelEntitiesCatalogs,
            HighLevelEntitiesIAPValues,
            HighLevelEntitiesGameSettings,
            HighLevelEntitiesPlayer,
            HighLevelEntitiesHightLevelServices,

            NormalizationHighLevelEntities,

            Done
        }

        /// <summary>
        /// Done is the fifteenth member (value 14), so progress is step / 15; for example
        /// HighLevelEntitiesCatalogs (8) reports 8 / 15, about 0.53.
        /// </summary>
        private const InitializationSteps LAST_INITIALIZATION_STEPS = InitializationSteps.Done;

        /// <summary>
        /// Last recorded fraction from 0 to 1, written by the marker steps and read through
        /// InitializationProgress.
        /// </summary>
        private float initializationProgress;

        public BackendInitializer(BackendData backendData)
        {
            this.backendData = backendData;
        }

        #region ITrackableInitializable

        public bool IsInitialized { get; private set; }

        public IPromise Initialize()
        {
            IsInitialized = false;
            // Resets progress to 0 so a repeated call does not report the previous run's fraction.
            this.SetInitializationStepImmediately(null);
            IPromise result = null;
            // A missing BackendData yields an already rejected promise rather than a thrown
            // exception, so callers handle both kinds of failure the same way.
            if (result == null && this.backendData == null)
            {
                result = Promise.Rejected(new InvalidOperationException("DB is not defined"));
            }
            if (result == null)
            {
                // Markers run after the stage they name, so progress reports completed work; a
                // rejection in any stage skips every later stage and marker.
                result =
                    Promise.Sequence(InitializeLowLevelEntities, CreateHighLevelEntities,
                    SetInitializationStepInSequence(InitializationSteps.CreationHighLevelEntities),
                    InitializeHighLevelEntities, NormalizeHighLevelEntities,
                    SetInitializationStepInSequence(InitializationSteps.NormalizationHighLevelEntities));
            }
            // These handlers only set the flag or log; the original promise is returned, so
            // callers still observe the rejection themselves.
            result
                .Then(() =>
                {
                    IsInitialized = true;
                },
                e =>
                {
                    Debug.LogError(string.Format("[DB][Initializer] Initializing of DB failed with Error = {0}", e));
                });
            return result;
        }
        #endregion

        private IPromise InitializeIAPServices()
        {
            backendData.IAP = new Selrolor.Zombicide.Purchases.IAPManager();
            return Promise.Resolved();
        }

        private IPromise InitializeInventory()
        {
            // The catalog is built from the resources of the BackendManager singleton's data, not
            // from backendData directly; when BackendManager started this run the two are the same
            // object.
            var inventoryCatalog = new Selrolor.Zombicide.Backend.Inventories.BackendInventoryCatalog(Selrolor.Zombicide.Tools.Singleton<Selrolor.Zombicide.Backend.BackendManager>.Instance.Data.Resources.Values);
            // Needs Time, Resources, IAP and PlayerProfile from the earlier stages, which is why
            // this is the last low-level stage.
            backendData.Inventory = new Selrolor.Zombicide.Backend.BackendInventory(backendData.Time, inventoryCatalog, backendData.Resources, backendData.IAP, backendData.PlayerProfile);
            return backendData.Inventory.Initialize();
        }

        private IPromise InitializeLowLevelEntities()
        {
            // Order matters: profiles need resources, parameters read the profile, storages take
            // the profile and resources, and inventory needs all of the earlier ones.
            return
                Promise.Sequence(() => this.InitializeResources(),
                    SetInitializationStepInSequence(InitializationSteps.LowLevelEntitiesResources),
                    () => this.InitializeTimeServices(),
                    SetInitializationStepInSequence(InitializationSteps.LowLevelEntitiesTimeServices),
                    InitializeIAPServices, SetInitializationStepInSequence(InitializationSteps.LowLevelEntitiesIAPServices),
                    InitializeProfilesAndRelations, SetInitializationStepInSequence(InitializationSteps.LowLevelEntitiesProfilesAndRelations),
                    InitializeParameters, SetInitializationStepInSequence(InitializationSteps.LowLevelEntitiesParameters),
                    InitializeStorages, SetInitializationStepInSequence(InitializationSteps.LowLevelEntitiesStorages),
                    InitializeInventory, SetInitializationStepInSequence(InitializationSteps.LowLevelEntitiesInventory));
        }

        private IPromise InitializeParameters()
        {
            // Without a profile, or without a "parameters" dictionary in its properties,
            // parameters are left untouched and the step still resolves.
            if (this.backendData.PlayerProfile != null)
            {
                Dictionary<string, object> profileParameters = BackendHelpers.GetDictionarySafely(this.backendData.PlayerProfile.Properties, "parameters");
                if (profileParameters != null)
                {
                    Parameters.UpdatedParameters(profileParameters);
                }
            }
            return Promise.Resolved();
        }

        private IPromise InitializeProfilesAndRelations()
        {
            return
                Promise.Resolved()
                    .Then(() =>
                    {
                        Selrolor.Zombicide.Backend.Resources.IBackendResourcesCatalog resources = this.backendData.Resources;
                        Selrolor.Playlive.BaseResource playerStorageTemplateResource;
                        // The "main_profile_template" resource is preferred and
                        // "MainProfileSettings" is the fallback; the error text names only the
                        // fallback.
                        playerStorageTemplateResource = resources.GetCatalogResource<Selrolor.Playlive.BaseResource>("main_profile_template");
                        playerStorageTemplateResource = playerStorageTemplateResource ?? resources.GetCatalogResource<Selrolor.Playlive.BaseResource>("MainProfileSettings");
                        if (playerStorageTemplateResource == null)
                        {
                            return
                                Promise.Rejected(new InvalidOperationException(
                                    string.Format("Player profile template {{{0}}} is not found", "MainProfileSettings")));
                        }
                        // A ProfileTemplate resource supplies its whole content as the template,
                        // while any other resource type must hold it under a "data" key.
                        IDictionary<string, object> playerStorageTemplateToParse = playerStorageTemplateResource is Selrolor.Playlive.Entities.ProfileTemplate
                            ? BackendHelpers.GetContentSafely(playerStorageTemplateResource)
                            : BackendHelpers.GetDictionarySafely(BackendHelpers.GetContentSafely(playerStorageTemplateResource), "data");
                        if (playerStorageTemplateToParse == null)
                        {
                            return
                                Promise.Rejected(new InvalidOperationException(
                                    string.Format("Catalog resource {{{0}}} is defined incorrectly", "MainProfileSettings")));
                        }
                        // One profile, labelled "main_profile", is created from the template; the
                        // next step looks it up by this same label.
                        var playerStorageTemplates = new[] { new BackendKeyValueStorageCreation { Label = "main_profile", Properties = playerStorageTemplateToParse } };
                        this.backendData.Profiles = new Selrolor.Zombicide.Backend.Profiles.BackendProfilesCatalog(playerStorageTemplates);
                        return backendData.Profiles.Initialize();
                    })
                    .Then(() =>
                    {
                        // If the catalog did not produce the "main_profile" entry, the whole
                        // initialization is rejected.
                        this.backendData.PlayerProfile = BackendHelpers.GetValueSafely(this.backendData.Profiles, "main_profile", default(Selrolor.Zombicide.Backend.Profiles.IBackendProfile));
                        return this.backendData.PlayerProfile != null ? Promise.Resolved() : Promise.Rejected(new InvalidOperationException("Player profile is not found"));
                    });
        }

        private IPromise InitializeResources()
        {
            // A catalog already registered in the Zenject container is reused and, if already
            // initialized, not initialized again; otherwise a new one is created and initialized.
            var resourcesCatalog = Zenject.ZenjectLocator.Container.TryResolve<Selrolor.Zombicide.Backend.Resources.IBackendResourcesCatalog>();
            backendData.Resources = resourcesCatalog ?? new Selrolor.Zombicide.Backend.Resources.BackendResourcesCatalog();
            return !this.backendData.Resources.IsInitialized ? backendData.Resources.Initialize() : Promise.Resolved();
        }

        private IPromise InitializeTimeServices()
        {
            backendData.Time = new Selrolor.Zombicide.Backend.Times.BackendTime();
            return backendData.Time.Initialize();
        }

        private IPromise InitializeStorages()
        {
            // Depends on PlayerProfile and Resources set by earlier stages.
            this.backendData.Storages = new Selrolor.Zombicide.Backend.Storages.BackendStorages(this.backendData.PlayerProfile, this.backendData.Resources);
            return this.backendData.Storages.Initialize();
        }

        private IPromise CreateHighLevelEntities()
        {
            // Only constructs objects and wires their references; none is initialized here, that
            // happens in InitializeHighLevelEntities. Both container lookups use TryResolve and
            // may yield null, which is handed to AutoSave as is.
            Selrolor.Zombicide.Authentication.AuthenticationLogin authenticationLogin = Zenject.ZenjectLocator.Container.TryResolve<Selrolor.Zombicide.Authentication.AuthenticationLogin>();
            var userInfo = Zenject.ZenjectLocator.Container.TryResolve<Selrolor.Zombicide.Services.PlayRealSDK.PlayRealUserInfo>();
            this.backendData.Achievements = new Selrolor.Zombicide.Backend.Achivements.BackendAchievementGroupsCatalog(this.backendData.Resources.Values, this.backendData.Inventory, backendData);
            this.backendData.Classes = new Selrolor.Zombicide.Backend.Classes.BackendClassesCatalog(backendData);
            this.backendData.Rarities = new Selrolor.Zombicide.Backend.Rarities.BackendRaritiesCatalog(backendData);
            this.backendData.Currencies = new Selrolor.Zombicide.Backend.Currencies.BackendCurrenciesCatalog(backendData);
            this.backendData.Skills = new Selrolor.Zombicide.Backend.Skills.BackendSkillsCatalogs(backendData);
            this.backendData.Abilities = new Selrolor.Zombicide.Backend.Abilities.BackendAbilitiesCatalog(backendData);
            this.backendData.SearchResults = new Selrolor.Zombicide.Backend.Search.BackendSearchResultsCatalog(backendData);
            this.backendData.CameraSettings = new Selrolor.Zombicide.Backend.Search.BackendCameraSettings(backendData);
            this.backendData.Buildings = new Selrolor.Zombicide.Backend.Buildings.BackendBuildingsCatalog(backendData);
            this.backendData.Dialogues = new Selrolor.Zombicide.Backend.Dialogues.BackendDialoguesCatalog(backendData);
            this.backendData.SpawnDecks = new Selrolor.Zombicide.Backend.SpawnDecks.BackendSpawnDecksCatalog(backendData);
            this.backendData.Missions = new Selrolor.Zombicide.Backend.Missions.BackendMissionsCatalog(this.backendData.Resources.Values, this.backendData.Inventory, backendData);
            this.backendData.Chapters = new Selrolor.Zombicide.Backend.Chapters.BackendChaptersCatalog(backendData);
            this.backendData.Weapons = new Selrolor.Zombicide.Backend.Weapons.BackendWeaponsCatalog(backendData);
            this.backendData.Characters = new Selrolor.Zombicide.Backend.Characters.BackendCharactersCatalog(backendData);
            this.backendData.CharactersBundles = new Selrolor.Zombicide.Backend.CharactersBundles.BackendCharactersBundlesCatalog(backendData);
            this.backendData.UILayoutPromopacks = new Selrolor.Zombicide.Backend.UI.BackendUILayoutPromopacksCatalog(backendData);
            this.backendData.UnlockingLevels = new Selrolor.Zombicide.Backend.UnlockingLevels.BackendUnlockingLevelsCatalog(backendData);
            this.backendData.MainBuildingRelationSettings = new Selrolor.Zombicide.Backend.MainBuildingRelations.BackendMainBuildingRelationSettings(backendData);
            this.backendData.IngameSettings = new Selrolor.Zombicide.Backend.IngameSettings.BackendIngameSettings(backendData);
            this.backendData.IngameSpeeches = new Selrolor.Zombicide.Backend.IngameSpeeches.BackendIngameSpeeches(backendData);
            this.backendData.Player = new Selrolor.Zombicide.Backend.Players.BackendPlayer();
            // Scavenge and Team take Chapters and Characters constructed above, so these lines
            // must stay after them; Team also needs Storages from the low-level stage.
            this.backendData.Scavenge = new Selrolor.Zombicide.Backend.Scavenge.BackendScavenge(backendData.PlayerProfile, this.backendData.Inventory, this.backendData.Chapters);
            this.backendData.Team = new Selrolor.Zombicide.Backend.Teams.BackendTeam(backendData.Storages.LocalStorage, this.backendData.Characters);
            this.backendData.AutoSave = new Selrolor.Zombicide.Backend.AutoSaves.BackendAutoSave(backendData.PlayerProfile, backendData.Time, authenticationLogin, userInfo);
            this.backendData.Tutorial = new Selrolor.Zombicide.Backend.Tutorials.BackendTutorial(backendData.PlayerProfile, backendData.Time);
            this.backendData.Gachas = new Selrolor.Zombicide.Backend.Gachas.BackendGachasCatalog(backendData);
            this.backendData.PeriodicReward = new Selrolor.Zombicide.Backend.PeriodicRewards.BackendPeriodicRewardsCatalog(backendData);
            this.backendData.Purchases = new Selrolor.Zombicide.Backend.Purchases.BackendPurchasesCatalog(backendData);
            this.backendData.Relations = new Selrolor.Zombicide.Backend.Relations.BackendRelationsCatalog();
            return Promise.Resolved();
        }

        private IPromise InitializeCatalogs()
        {
            // Catalogs initialize one after another in this order, each starting only when the
            // previous one resolves; CameraSettings, Team, AutoSave, Tutorial and Player are not
            // in this list and are handled by later stages.
            return Promise.Sequence(backendData.Achievements.Initialize, backendData.Classes.Initialize, backendData.Rarities.Initialize, backendData.Currencies.Initialize,
                backendData.Skills.Initialize, backendData.Abilities.Initialize,
                backendData.Buildings.Initialize, backendData.Dialogues.Initialize, backendData.SpawnDecks.Initialize, backendData.Missions.Initialize,
                backendData.Chapters.Initialize, backendData.Weapons.Initialize,
                backendData.Characters.Initialize, backendData.CharactersBundles.Initialize, backendData.UILayoutPromopacks.Initialize, backendData.UnlockingLevels.Initialize, backendData.SearchResults.Initialize,
                backendData.Gachas.Initialize, backendData.PeriodicReward.Initialize, backendData.Purchases.Initialize, backendData.Relations.Initialize);
        }

        private IPromise InitializeIAPValues()
        {
            // Second inventory phase, run only after every catalog above has resolved.
            return this.backendData.Inventory.InitializeAfterLowLevel();
        }

        private IPromise InitializeGameSettings()
        {
            return Promise.Sequence(backendData.CameraSettings.Initialize);
        }

        private IPromise InitializeHighLevelEntities()
        {
            return
                Promise.Sequence(InitializeCatalogs, SetInitializationStepInSequence(InitializationSteps.HighLevelEntitiesCatalogs),
                    InitializeIAPValues, SetInitializationStepInSequence(InitializationSteps.HighLevelEntitiesIAPValues),
                    InitializeGameSettings, SetInitializationStepInSequence(InitializationSteps.HighLevelEntitiesGameSettings),
                    InitializePlayer, SetInitializationStepInSequence(InitializationSteps.HighLevelEntitiesPlayer),
                    InitializeHightLevelServices, SetInitializationStepInSequence(InitializationSteps.HighLevelEntitiesHightLevelServices));
        }

        private IPromise InitializeHightLevelServices()
        {
            // Hospital is created and initialized inside the sequence, so its constructor runs
            // only after Team, AutoSave and Tutorial have initialized.
            return Promise.Sequence(backendData.Team.Initialize, this.backendData.AutoSave.Initialize, backendData.Tutorial.Initialize,
                () => (backendData.Hospital = new Selrolor.Zombicide.Backend.Hospitals.BackendHospital(backendData)).Initialize());
        }

        private IPromise InitializePlayer()
        {
            // Resolves at once; the stage still has its own progress marker.
            return Promise.Resolved();
        }

        private IPromise NormalizeHighLevelEntities()
        {
            // Runs only after all high-level entities are initialized; a normalization failure
            // rejects the whole chain.
            return new BackendNormalizer(this.backendData).Initialize();
        }

        private void SetInitializationStepImmediately(InitializationSteps? step)
        {
            // Null means not started (0); Done or beyond gives 1; otherwise step / (Done + 1), for
            // example LowLevelEntitiesInventory (6) gives 6 / 15 = 0.4 and
            // NormalizationHighLevelEntities (13) gives about 0.87.
            this.initializationProgress = step == null ? 0f : (int)step.Value >= (int)LAST_INITIALIZATION_STEPS ? 1f : (float)step.Value / ((int)LAST_INITIALIZATION_STEPS + 1);
        }

        private Func<IPromise> SetInitializationStepInSequence(InitializationSteps step)
        {
            // Wraps the marker as a sequence step so it runs when the preceding stage has
            // resolved, not when the sequence is built.
            return () =>
            {
                this.SetInitializationStepImmediately(step);
                return Promise.Resolved();
            };
        }

        public float InitializationProgress
        {
            get
            {
                // Held at 0.99 at most until IsInitialized is set, so the value reaches 1 only
                // after the whole chain succeeds.
                return IsInitialized ? 1f : Mathf.Min(this.initializationProgress, 0.99f);
            }
        }
    }
}
