/*
 * Creates and loads profiles from a fixed list of creation requests, one after another, and keeps
 * each profile that initializes in a sorted list keyed by label. A profile's template comes from
 * the request's own properties, or failing that, from the content of a resource named by the
 * request's template label. AddStorage can also be called later to add a profile under a new
 * label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RSG;
using Selrolor.Playlive;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.Profiles
{
    public class BackendProfilesCatalog : BackendCatalog<IBackendProfile>, IBackendProfilesCatalog
    {
        private readonly SortedList<string, IBackendProfile> items = new SortedList<string, IBackendProfile>();

        private readonly BackendKeyValueStorageCreation[] creations;

        public BackendProfilesCatalog(IEnumerable<BackendKeyValueStorageCreation> creations)
        {
            // A null list becomes an empty array, so Initialize then resolves at once with no
            // profiles.
            this.creations = creations != null ? creations.ToArray() : new BackendKeyValueStorageCreation[0];
        }

        protected override SortedList<string, IBackendProfile> GetItems()
        {
            return this.items;
        }

        public bool IsInitialized { get; private set; }

        public IPromise Initialize()
        {
            this.IsInitialized = false;
            // The list is cleared first, so a repeated Initialize recreates every profile instead
            // of rejecting them as duplicate labels.
            this.items.Clear();

            // The sequence stops at the first rejection, so later profiles are not created and
            // IsInitialized stays false.
            IPromise promise = Promise.Sequence(this.creations.Select(creation => (Func<IPromise>)(() => this.AddStorage(creation).Then(storage => Promise.Resolved()))));
            promise.Then(() =>
            {
                this.IsInitialized = true;
            }, e =>
            {
                Debug.LogError(string.Format("[DB][Profiles] Initializing of {0} failed with Error = {1}", this, e));
            });
            return promise;
        }

        public IPromise<IBackendKeyValueStorage> AddStorage(BackendKeyValueStorageCreation storageCreation)
        {
            if (string.IsNullOrEmpty(storageCreation.Label))
            {
                return Promise<IBackendKeyValueStorage>.Rejected(new ArgumentException("Profile label is not defined"));
            }
            // A label that is already present rejects, so when two requests share a label, the
            // second one fails.
            if (this.items.ContainsKey(storageCreation.Label))
            {
                return Promise<IBackendKeyValueStorage>.Rejected(new InvalidOperationException(string.Format("Profile {{{0}}} is already defined", storageCreation.Label)));
            }

            // Explicit properties take precedence, and the template label is consulted only when
            // the properties are null.
            IDictionary<string, object> template = storageCreation.Properties;
            if (template == null && !string.IsNullOrEmpty(storageCreation.TemplateLabel))
            {
                BackendManager manager = Singleton<BackendManager>.Instance;
                // A missing manager or resources, an unknown label, or a resource without content
                // all end in the not-found rejection below.
                BaseResource templateResource = manager != null && manager.Data.Resources != null ? BackendHelpers.GetValueSafely(manager.Data.Resources, storageCreation.TemplateLabel) : null;
                template = templateResource != null ? BackendHelpers.GetContentSafely(templateResource) : null;
                if (template == null)
                {
                    return Promise<IBackendKeyValueStorage>.Rejected(new InvalidOperationException(string.Format("Profile template {{{0}}} is not found", storageCreation.TemplateLabel)));
                }
            }

            // The profile is stored only after it initializes, so a profile that fails never
            // enters the catalog.
            var profile = new BackendProfile(storageCreation.Label, template, this);
            return profile.Initialize().Then(() =>
            {
                this.items[profile.Label] = profile;
                return Promise<IBackendKeyValueStorage>.Resolved(profile);
            });
        }

        public override string ToString()
        {
            return string.Format("{{{0}}}", BackendNoPlaylive.PROFILES_PATH);
        }
    }
}
