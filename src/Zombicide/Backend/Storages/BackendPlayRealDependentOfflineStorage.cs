using System;
using System.Collections.Generic;
using System.ComponentModel;
using Selrolor.Zombicide.Authentication;
using Selrolor.Zombicide.Backend.Times;
using Selrolor.Zombicide.Services.PlayRealSDK;
using RSG;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.Storages {
	/// <summary>
	/// Backend storage which synchronizes with remote storage only 
	/// if user is logged in and PlayReal user info is available
	/// </summary>
	public sealed class BackendPlayRealDependentOfflineStorage : BackendOfflineStorage {
		/// <summary>
		/// The login.
		/// </summary>
		private AuthenticationLogin login;

		/// <summary>
		/// The play real user info.
		/// </summary>
		private PlayRealUserInfo playRealUserInfo;

		/// <summary>
		/// Initializes a new instance of the <see cref="Selrolor.Zombicide.Backend.Storages.BackendPlayRealDependentOfflineStorage"/> class.
		///
		/// Keep reference to login and PlayRealUserInfo and subscribe on property changes
		/// </summary>
		/// <param name="remoteStorage">Remote storage.</param>
		/// <param name="localStorage">Local storage.</param>
		/// <param name="time">Time.</param>
		/// <param name="login">Login.</param>
		/// <param name="playRealUserInfo">Play real user info.</param>
		public BackendPlayRealDependentOfflineStorage(IBackendKeyValueStorageGeneric remoteStorage, IBackendKeyValueStorageGeneric localStorage, IBackendTime time, AuthenticationLogin login, PlayRealUserInfo playRealUserInfo)
			: base(remoteStorage, localStorage, time) {
				this.login = login;
				this.playRealUserInfo = playRealUserInfo;

				if (this.playRealUserInfo != null) {
					// Any change on the user info can turn sync on, so a later login or info load
					// calls Synchronize without a caller asking.
					this.playRealUserInfo.PropertyChanged += this.OnPlayRealUserInfoPropertyChanged;
				}

				// Done starts true only if sync is already on. Starting with sync off leaves it
				// false, so IsSynchronizationNeeded becomes true once sync is turned on.
				this.IsSynchronizationDone = this.IsSynchronizationEnabled;
		}

		/// <summary>
		/// Gets a value indicating whether this instance is synchronization enabled.
		/// </summary>
		/// <value><c>true</c> if this instance is synchronization enabled; otherwise, <c>false</c>.</value>
		private bool IsSynchronizationEnabled {
			get {
				// All four conditions must hold; a null login or user info turns sync off instead
				// of throwing.
				return this.login != null && this.login.IsLoggedIn && this.playRealUserInfo != null && !this.playRealUserInfo.IsEmpty;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is synchronization done.
		/// </summary>
		/// <value><c>true</c> if this instance is synchronization done; otherwise, <c>false</c>.</value>
		private bool IsSynchronizationDone { get; set; }

		/// <summary>
		/// Gets a value indicating whether this instance is synchronization needed.
		/// Applies only if user is logged in.
		/// </summary>
		/// <value><c>true</c> if this instance is synchronization needed; otherwise, <c>false</c>.</value>
		protected override bool IsSynchronizationNeeded {
			get {
				// Extends the base rule: sync is also needed once it is on but no remote write has
				// completed since local-only writes.
				return base.IsSynchronizationNeeded || (this.IsSynchronizationEnabled && !this.IsSynchronizationDone);
			}
		}
		
		~BackendPlayRealDependentOfflineStorage() {
			// Detaches the handler added in the constructor.
			if (this.playRealUserInfo != null) {
				this.playRealUserInfo.PropertyChanged -= this.OnPlayRealUserInfoPropertyChanged;
			}
		}

		/// <summary>
		/// Raises the play real user info property changed event.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
		private void OnPlayRealUserInfoPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Runs for every property change, so Synchronize can be called again for each change
			// while IsSynchronizationNeeded stays true.
			if (this.IsSynchronizationNeeded)
			{
				this.Synchronize();
			}
		}

		/// <summary>
		/// Gets the remote storage status.
		/// If synchronization is disabled an available remote storage is reported as invalid
		/// </summary>
		/// <returns></returns>
		protected override StorageStatus GetRemoteStorageStatus() {
			StorageStatus status = base.GetRemoteStorageStatus();
			
			if (this.IsSynchronizationEnabled) {
				return status;
			}
			
			// Only Avaliable is turned into Invalid, with a default timestamp; other states pass
			// through unchanged, so an available remote is never reported while sync is off.
			if (status.State == StorageState.Avaliable) {
				status = new StorageStatus(StorageState.Invalid, default(DateTime));
			}
			
			return status;
		}

		/// <summary>
		/// Ignores properties update if synchronization is disabled.
		/// </summary>
		/// <param name="changedProperties">Changed properties.</param>
		/// <param name="removedProperties">Removed properties.</param>
		protected override IPromise UpdateRemoteProperties(IDictionary<string, object> changedProperties, IEnumerable<string> removedProperties) {       
			if (this.IsSynchronizationEnabled) {
				// Done is set only after the remote write resolves; a rejected write leaves it
				// unchanged.
				return base.UpdateRemoteProperties(changedProperties, removedProperties).Then(delegate {
					this.IsSynchronizationDone = true;
				});
			}	
			
			// properties are stored locally only
			this.IsSynchronizationDone = false;
			
			// Resolves at once so local writes succeed while sync is off.
			return Promise.Resolved();
		}

		/// <summary>
		/// Ignores properties set if synchronization is disabled.
		/// </summary>
		/// <param name="properties">Properties.</param>
		protected override IPromise SetRemoteProperties(IDictionary<string, object> properties) {
			if (this.IsSynchronizationEnabled) {
				// Done is set only after the remote write resolves; a rejected write leaves it
				// unchanged.
				return base.SetRemoteProperties(properties).Then(delegate {
					this.IsSynchronizationDone = true;
				});
			}	
			
			// properties are stored locally only
			this.IsSynchronizationDone = false;
			
			return Promise.Resolved();
		}
	}
}
