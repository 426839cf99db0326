/*
 * Holds the remote profile storage and builds the local file storage from a profile template
 * resource. The constructor looks up the template under the current resource key and falls back to
 * the older one. It then drops the inventory_template entry and creates a
 * BackendRemoteDependentFileStorage named Profile, linked to the profile. Initialize checks both
 * storages and then only initializes the local one.
 */
using System.Linq;
using Selrolor.Playlive;
using Selrolor.Zombicide.Backend.Profiles;
using Selrolor.Zombicide.Backend.Resources;
using Selrolor.Playlive.Entities;
using Selrolor.Zombicide.Backend.Types;
using RSG;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.Storages
{
	/// <summary>
	/// Back-end Storages
	/// </summary>
	public class BackendStorages : IBackendStorages
	{
		private const string PROFILE_TEMPLATE_KEY_FOR_INVENTORY_TEMPLATE = "inventory_template";
		private const string RESOURCE_LOCAL_PROFILE = "local_profile_template";
		private const string RESOURCE_LOCAL_PROFILE_OLD = "LocalProfileSettings";
		
		public IBackendKeyValueStorageGeneric LocalStorage {
			get {
				return this.localStorage;
			}
		}
		
		public IBackendKeyValueStorageGeneric RemoteStorage {
			get {
				return this.remoteStorage;
			}
		}
		
		public bool IsInitialized { get; private set; }
		readonly IBackendFileStorage localStorage;
		readonly IBackendProfile remoteStorage;
		
		public BackendStorages (IBackendProfile profile, IBackendResourcesCatalog resources)
		{
			// Init remote storage
			this.remoteStorage = profile;
			
			// Get profile template
			if (resources != null) {
				// The ?? tries the older resource key only when the current one returns null.
				var bundle = resources.GetCatalogResource<BaseResource> (RESOURCE_LOCAL_PROFILE) ?? resources.GetCatalogResource<BaseResource> (RESOURCE_LOCAL_PROFILE_OLD);
				

				if (bundle != null) {
					// A ProfileTemplate resource supplies its content as the template directly.
					// Any other resource must hold the template as a dictionary under data in its
					// content.
					var template = bundle is ProfileTemplate ? BackendHelpers.GetContentSafely(bundle) : BackendHelpers.GetDictionarySafely(BackendHelpers.GetContentSafely(bundle), "data");
					if (template != null) {
						// Filtering into a new dictionary removes inventory_template from the
						// template handed to the local storage.
						template = template.Where(kv => !string.Equals(kv.Key, PROFILE_TEMPLATE_KEY_FOR_INVENTORY_TEMPLATE)).ToDictionary(kv => kv.Key, kv => kv.Value);
						this.localStorage = new BackendRemoteDependentFileStorage(this.remoteStorage, "Profile", template);
					}
				}
			}
		}
		
		public IPromise Initialize ()
		{
			IPromise promise = null;
			
			this.IsInitialized = false;
			
			// Check params
			if (promise == null && this.remoteStorage == null) {
				promise = Promise.Rejected (new System.InvalidOperationException ("Remote storage is not defined"));
			}
			
			// A null local storage here means the constructor got no resources, found no template
			// resource, or found no template dictionary.
			if (promise == null && this.localStorage == null) {
				promise = Promise.Rejected (new System.InvalidOperationException ("Local storage is not defined"));
			}
			
			// Init local storage
			if (promise == null) {
				promise = this.localStorage.Initialize ();
			}
			
			promise.Then (() => {
				this.IsInitialized = true;
			}, e => {
				Debug.LogError (string.Format ("[DB][Storages] Initializing of {0} failed with Error = {1}", this, e));
			});
			
			return promise;
		}
	}
}
