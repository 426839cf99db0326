/*
 * Persists JSON dictionaries with a backup copy through ES2NoAlloc and keeps a list of pending
 * write tasks that are written out once due or on a flush. A hidden MonoBehaviour, added to the
 * BackendManager game object at startup, runs Update every frame. It forces a flush when the
 * application loses focus or pauses, when a scene load begins or ends, and when the component is
 * disabled or destroyed. All state is held in static fields, so one list serves the whole process.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Selrolor.Playlive.Logging;
using Selrolor.Playlive.Utils;
using Selrolor.Zombicide.Loading;
using Selrolor.Zombicide.Tools;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.Backend
{
    public static class BackendNoPlayliveWriteBatching
    {
        private enum BatchingStatus
        {
            Undefined,
            Initialized,
            Destroyd
        }

        /// <summary>
        /// Initial capacity of the pending list, not a limit on its size.
        /// </summary>
        private const int BUFFER_CAPACITY = 8;

        /// <summary>
        /// Seconds of unscaled time between queuing a task and its due time.
        /// </summary>
        private const float WRITE_DELAY = 2.5f;

        private static bool focusStatus = true;

        private static bool pauseStatus = false;

        private static BatchingStatus batchingStatus = BatchingStatus.Undefined;

        private static readonly List<WriteTask> tasks = new List<WriteTask>(BUFFER_CAPACITY);

        public static void Write(IDictionary<string, object> data, string file, string backupFile, bool batching)
        {
            // Data is written at once, together with its backup file.
            bool useES2NoAlloc = true;
            if (useES2NoAlloc)
            {
                ES2NoAlloc.WriteJsonWithBackup(data, file, backupFile);
                return;
            }
            if (batchingStatus == BatchingStatus.Undefined)
            {
                Initialize();
            }
            for (int i = tasks.Count - 1; i >= 0; --i)
            {
                if (string.Equals(file, tasks[i].File, StringComparison.Ordinal))
                {
                    tasks.RemoveAt(i);
                    break;
                }
            }
            tasks.Add(new WriteTask { Data = data, File = file, BackupFile = backupFile, Time = Time.unscaledTime + WRITE_DELAY });
        }

        /// <summary>
        /// Unity calls this once on startup; it marks batching as initialized and attaches the
        /// updater to the BackendManager singleton's game object.
        /// </summary>
        [RuntimeInitializeOnLoadMethod]
        private static void Initialize()
        {
            batchingStatus = BatchingStatus.Initialized;
            Singleton<BackendManager>.Instance.gameObject.AddComponent<BackendNoPlayliveWriteBatchingUpdater>();
        }

        private struct WriteTask
        {
            public IDictionary<string, object> Data;
            public string File;
            public string BackupFile;
            public float Time;
        }

        public static void Flash()
        {
            Update(true);
        }

        private static void Update(bool flash = false)
        {
            try
            {
                // Walks the list backwards so RemoveAt does not shift entries not yet visited;
                // with flash set, every task is written whatever its due time.
                for (int i = tasks.Count - 1; i >= 0; --i)
                {
                    WriteTask task = tasks[i];
                    if (flash || Time.unscaledTime >= task.Time)
                    {
                        ES2NoAlloc.WriteJsonWithBackup(task.Data, task.File, task.BackupFile);
                        tasks.RemoveAt(i);
                    }
                }
            }
            catch (Exception e)
            {
                // On any write error all pending tasks are dropped rather than retried, and a
                // project restart is requested with the exception.
                tasks.Clear();
                ProjectRestarter.RequestRestart(e);
            }
        }

        private class BackendNoPlayliveWriteBatchingUpdater : MonoBehaviour
        {
            #region Injects

            /// <summary>
            /// May be null if injection did not run for this component; Start and OnDestroy check
            /// it before touching its events.
            /// </summary>
            [Inject]
            private ProjectLoader projectLoader;

            #endregion

            #region Local event handling
            /// <summary>
            /// Losing focus flushes every pending write at once.
            /// </summary>
            private void OnApplicationFocus(bool focusStatus)
            {
                BackendNoPlayliveWriteBatching.focusStatus = focusStatus;
                if (!focusStatus)
                {
                    Flash();
                }
            }

            private void OnApplicationPause(bool pauseStatus)
            {
                BackendNoPlayliveWriteBatching.pauseStatus = pauseStatus;
                if (pauseStatus)
                {
                    Flash();
                }
            }

            private void OnSceneLoading(string sceneName)
            {
                Flash();
            }
            #endregion

            private void OnEnable()
            {
                batchingStatus = BatchingStatus.Initialized;
            }

            private void Start()
            {
                if (projectLoader != null)
                {
                    projectLoader.SceneLoadingBegin.AddListener(OnSceneLoading);
                    projectLoader.SceneLoadingEnd.AddListener(OnSceneLoading);
                }
                // Runs one pass immediately so tasks already due are written before the first
                // frame's Update.
                Update();
            }

            private void Update()
            {
                BackendNoPlayliveWriteBatching.Update();
            }

            private void OnDisable()
            {
                batchingStatus = BatchingStatus.Destroyd;
                Flash();
            }

            private void OnDestroy()
            {
                batchingStatus = BatchingStatus.Destroyd;
                Flash();
                // Listeners are removed only here, matching their addition in Start.
                if (projectLoader != null)
                {
                    projectLoader.SceneLoadingBegin.RemoveListener(OnSceneLoading);
                    projectLoader.SceneLoadingEnd.RemoveListener(OnSceneLoading);
                }
            }
        }
    }
}
