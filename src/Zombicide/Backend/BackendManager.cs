/*
 * Owns the persistent BackendData instance and drives its initialization through a
 * BackendInitializer, exposing progress and an initialized flag. Dispose swaps in a fresh
 * BackendData, and Initialize compares data references at completion so a run that was disposed
 * midway is reported as failed.
 */
using System;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Tools;
using RSG;
using UnityEngine;

namespace Selrolor.Zombicide.Backend
{
    public class BackendManager : Singleton<BackendManager>, IDisposable, ITrackableInitializable
    {
        private ITrackableInitializable backendInitializer;
        private BackendData data = new BackendData();

        #region ITrackableInitializable

        public bool IsInitialized { get; private set; }

        public BackendData Data { get { return this.data; } }

        protected override void Awake()
        {
            base.Awake();
            // The first instance survives scene loads; any later duplicate destroys its own game
            // object.
            if (this == Instance)
            {
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        public void Dispose()
        {
            IsInitialized = false;
            // Replaces rather than clears the data, so an initialization still running keeps
            // writing into the old instance.
            this.data = new BackendData();
            this.backendInitializer = null;
        }

        #endregion

        public IPromise Initialize()
        {
            IsInitialized = false;
            this.backendInitializer = new BackendInitializer(data);
            // Captured so completion can tell whether Dispose replaced the data in the meantime.
            BackendData initializingData = this.data;
            return
                this.backendInitializer
                    .Initialize()
                    .Then(() =>
                    {
                        this.backendInitializer = null;
                        if (this.data == initializingData)
                        {
                            IsInitialized = true;
                            return Promise.Resolved();
                        }
                        return Promise.Rejected(new InvalidOperationException("DB was disposed during initialization"));
                    },
                    e =>
                    {
                        // Any failure resets the manager to a fresh, uninitialized state.
                        this.backendInitializer = null;
                        Dispose();
                    });
        }

        public float InitializationProgress
        {
            // Reports 0 when no run is in progress, including after a failed or disposed run.
            get { return IsInitialized ? 1f : (this.backendInitializer != null ? Mathf.Min(this.backendInitializer.InitializationProgress, 0.99f) : 0f); }
        }
    }
}
