/*
 * Keeps a local file-backed property store tied to one remote storage by stamping the remote Id
 * into the saved data. On Initialize the base class loads the file first. If the stored id then
 * differs from the current remote Id, UpdateProperties is called with the template and every
 * existing key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selrolor.Zombicide.Backend.Types;
using RSG;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.Storages {
	/// <summary>
	/// File storage which is synchronized to remote storage
	/// </summary>
	public sealed class BackendRemoteDependentFileStorage : BackendFileStorage, IInitializable {
		private const string PROPERTY_KEY_FOR_ID = "$id";
		
		/// <summary>
		/// The remote storage.
		/// </summary>
		private readonly IBackendKeyValueStorageGeneric remoteStorage;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BackendRemoteDependentFileStorage"/> class.
		/// </summary>
		/// <param name="remoteStorage">Remote storage.</param>
		/// <param name="file">File.</param>
		/// <param name="template">Template.</param>
		public BackendRemoteDependentFileStorage(IBackendKeyValueStorageGeneric remoteStorage, string file, IDictionary<string, object> template = null)
			: base(file, template) {
				this.remoteStorage = remoteStorage;
			
		}

		protected override void WriteData(IDictionary<string, object> data) {
			// Empty data is written without the $id key, so an empty file carries no id.
			if (data.Count != 0) {
				data[PROPERTY_KEY_FOR_ID] = this.SynchronizationId;
			}
			
			base.WriteData(data);
		}
		
		string SynchronizationId {
			get {
				return this.remoteStorage != null ? this.remoteStorage.Id : null;
			}
		}
		
		public override IPromise Initialize() {
			IPromise promise = null;

			this.IsInitialized = false;

			// Check params
			if (promise == null && this.remoteStorage == null) {
				promise = Promise.Rejected(new InvalidOperationException("Remote storage is not defined"));
			}
			
			if (promise == null) {
				var template = this.template;
				promise = base.Initialize().Then(() => {
					// A file with no properties needs no id check.
					if (this.Properties.Count == 0) {
						return Promise.Resolved();
					}
		            
					string actualSynchronizationId = BackendHelpers.GetStringSafely(this.Properties, PROPERTY_KEY_FOR_ID);
					// string.Equals treats two nulls as equal. For example, a file stamped with
					// $id A that is read while the remote Id is B falls through to the update,
					// whereas A against A resolves at once.
					if (string.Equals(actualSynchronizationId, this.SynchronizationId)) {
						return Promise.Resolved();
					}
		            
					return this.UpdateProperties(template, this.Properties.Keys.ToArray());
				});
			}
			
			promise.Then(() => {
				this.IsInitialized = true;
			}, e => {
				Debug.LogError(string.Format("[DB][RemoteDependent] Initializing of {0} failed with Error = {1}", this, e));
			});
			
			return promise;
		}
	}
}
