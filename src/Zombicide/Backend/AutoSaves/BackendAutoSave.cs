/*
 * Keeps one auto-save blob in a file-backed offline storage and holds the decoded bytes in memory
 * once they are loaded. Initialize creates and loads the storage. It accepts the stored data only
 * when the record is complete, its format version equals the current one and its MD5 matches the
 * decoded bytes. In any other case, or when auto-saves are to be dropped, it deletes every stored
 * property. SaveData writes the bytes as Base64 together with their MD5 and format version, and
 * RemoveData deletes all stored properties; both update the in-memory copy only after the storage
 * update resolves.
 */
using BestHTTP.Extensions;
using Selrolor.Playlive.Entities;
using Selrolor.Zombicide.Authentication;
using Selrolor.Zombicide.Backend.Constants;
using Selrolor.Zombicide.Services.PlayRealSDK;
using RSG;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ConstantsAutoSave = Selrolor.Zombicide.Constants.ConstantsAutoSave;
using Selrolor.Zombicide.Backend.Profiles;

namespace Selrolor.Zombicide.Backend.AutoSaves
{
	public class BackendAutoSave : BackendId, IBackendAutoSave
	{
	    private AuthenticationLogin login;
        private readonly IBackendProfile profile;
	    private PlayRealUserInfo playRealUserInfo;
        private IBackendOfflineStorage storage;
	    private readonly Selrolor.Zombicide.Backend.Times.IBackendTime time;

	    /// <summary>
	    /// Null means there is no valid auto-save. ReadData returns this array itself, so a caller
	    /// that modifies the result changes the cached save.
	    /// </summary>
	    private byte[] savedData;

	    public BackendAutoSave(IBackendProfile profile, 
            Selrolor.Zombicide.Backend.Times.IBackendTime time,
            AuthenticationLogin login,
            PlayRealUserInfo playRealUserInfo) 
            : base(profile)
	    {
	        this.profile = profile;
	        this.time = time;
            this.login = login;
            this.playRealUserInfo = playRealUserInfo;      
	    }

	    public bool IsExist
	    {
	        get { return savedData != null; }
	    }
        
	    #region Synchronization

	    public bool IsSynchronized
	    {
	        // The IsInitialized check short-circuits, so storage, which does not exist before
	        // Initialize runs, is never read.
	        get { return this.IsInitialized && this.storage.IsSynchronized; }
	    }

	    public Exception SynchronizationError
	    {
	        // Null before initialization, because the storage may not exist yet.
	        get { return this.IsInitialized ? this.storage.SynchronizationError : null; }
	    }

	    public RSG.IPromise Synchronize()
	    {
	        if (!this.IsInitialized)
	        {
	            return Promise.Rejected(new InvalidOperationException("Object is not initialized"));
	        }

	        return this.storage.Synchronize();
	    }

	    #endregion
        
	    public byte[] ReadData()
	    {
	        return this.savedData;
	    }

	    public IPromise RemoveData()
	    {
	        if (!this.IsInitialized)
	        {
	            return Promise.Rejected(new InvalidOperationException("Object is not initialized"));
	        }

	        // When nothing is cached there is nothing to remove, so no storage call is made.
	        if (!this.IsExist)
	        {
	            return Promise.Resolved();
	        }

	        return 
                this.storage.UpdateProperties(null, this.storage.Properties.Keys.ToArray())
                    .Then(() =>
                    {
                        this.savedData = null;
                    });
	    }

	    public IPromise SaveData(byte[] data)
	    {
	        if (data == null)
	        {
	            return Promise.Rejected(new ArgumentNullException("data"));
	        }

	        if (!this.IsInitialized)
	        {
	            return Promise.Rejected(new InvalidOperationException("Object is not initialized"));
	        }

	        // The MD5 and version are stored next to the data so that Initialize can reject a save
	        // that is damaged or in another format.
	        var properties =
	            new Dictionary<string, object>
	            {
                    {"data", Convert.ToBase64String(data)},
                    {"md5", data.CalculateMD5Hash()},
                    {"version", ConstantsAutoSave.FORMAT_VERSION.ToString()},
	            };

	        return
                this.storage.UpdateProperties(properties, null)
                    .Then(
                        () =>
                        {
                            // The cache changes only after the storage update resolves, so a
                            // failed save keeps the previous data.
                            this.savedData = data;
                        });
	    }

	    #region IInitializable implementation

	    public bool IsInitialized { get; private set; }

	    public IPromise Initialize()
	    {
	        IPromise promise = null;
	        // Reset first so that a failed re-initialization leaves the object reporting not
	        // initialized and holding no data.
	        this.IsInitialized = false;
            this.savedData = null;

            // Checking profile
	        if ((promise == null) && (this.profile == null))
	        {
	            promise = Promise.Rejected(new InvalidOperationException("Profile is not defined"));
	        }

	        // Creating `AutoSave` storage and initializing
	        if (promise == null)
	        {
	            BackendFileStorage loadStorage = new BackendFileStorage("AutoSave", null);
	            // The storage is bound to the player profile from BackendManager's data; the
	            // profile passed to the constructor is only checked for null here.
	            IBackendProfile storageProfile = Tools.Singleton<Selrolor.Zombicide.Backend.BackendManager>.Instance.Data.PlayerProfile;
	            this.storage = new BackendOfflineStorageNoPlaylive(storageProfile, loadStorage);

                // The file storage must finish loading before the offline storage built on it
                // initializes, hence the sequence.
                promise =
                    Promise.Sequence(
                        () =>
                        {
                            return loadStorage.Initialize();
                        },
                        () =>
                        {
                            return this.storage.Initialize();
                        })
                    .Then(() =>
                        {
                            string rawData = BackendHelpers.GetStringSafely(this.storage.Properties, "data");
                            string rawMD5 = BackendHelpers.GetStringSafely(this.storage.Properties, "md5");
                            string rawVersion = BackendHelpers.GetStringSafely(this.storage.Properties, "version");

                            // With neither data nor hash stored there is no save, so nothing is
                            // deleted.
                            if (string.IsNullOrEmpty(rawData) && string.IsNullOrEmpty(rawMD5))
                            {
                                return Promise.Resolved();
                            }

                            if (!Parameters.DropAutoSave)
                            {
                                try
                                {
                                    // All three fields must be present; a partial record is
                                    // treated as damaged and deleted.
                                    if (!string.IsNullOrEmpty(rawData) && !string.IsNullOrEmpty(rawMD5) && !string.IsNullOrEmpty(rawVersion))
                                    {
                                        byte[] data = Convert.FromBase64String(rawData);
                                        string md5 = data.CalculateMD5Hash();
                                        Version version = new Version(rawVersion);

                                        // The version must match exactly, so a save written in any
                                        // other format version is deleted rather than read.
                                        if ((version == ConstantsAutoSave.FORMAT_VERSION) && string.Equals(rawMD5, md5))
                                        {
                                            this.savedData = data;

                                            return Promise.Resolved();
                                        }
                                        else
                                        {
                                            Debug.LogWarning(string.Format("[DB][AutoSaves] Auto-save of {0} will be deleted because version or MD5 are wrong", this));
                                        }
                                    }
                                    else
                                    {
                                        Debug.LogWarning(string.Format("[DB][AutoSaves] Auto-save of {0} will be deleted because data in inconsistent state", this));
                                    }
                                }
                                catch (Exception e)
                                {
                                    // Invalid Base64 or version text ends up here, and the save is
                                    // deleted instead of Initialize failing.
                                    Debug.LogWarning(string.Format("[DB][AutoSaves] Auto-save of {0} will be deleted because reading data failed with Error = {1}", this, e));
                                }
                            }
                            else
                            {
                                Debug.LogWarning(string.Format("[DB][AutoSaves] Auto-save of {0} will be deleted because all auto-saves dropping is required", this));
                            }

                            // Every path that does not accept the save reaches this line and
                            // empties the storage.
                            return this.storage.UpdateProperties(null, this.storage.Properties.Keys.ToArray());
                        });
	        }

	        // Initializing
            promise.Then(
                () =>
                {
                    this.IsInitialized = true;
                },
                (e) =>
                {
                    Debug.LogError(string.Format("[DB][AutoSaves] Initializing of {0} failed with Error = {1}", this, e));
                });

            // IsInitialized is set only when the promise resolves; on failure the error is logged
            // and the rejected promise is still returned.
            return promise;
	    }

	    #endregion
	}
}
