/*
 * Base installers that wait for backend data before refreshing. The untyped base polls each frame
 * in its Start coroutine until the BackendManager is initialized and any injected SceneLoader is
 * done, then calls the abstract Refresh, and restarts that wait on re-enable if it was cut short.
 * The typed variant installs default(T) into the children on Dispose, and the ID variant warns
 * about an empty ID before waiting.
 */
using UnityEngine;
using Tools = Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.Backend;
using Zenject;
using Selrolor.Zombicide.Loading;
using System.Collections;

namespace Selrolor.Zombicide.UI
{
    /// <summary>
    /// Base installer that refreshes once BackendManager data is initialized
    /// </summary>
    public abstract class UIInstallerByBackend : UIDisposable, IUIRefreshable
    {
        [InjectOptional]
        private SceneLoader _sceneLoader;

        private bool isStartNotFinished;

        protected UIInstallerByBackend() { }

        public abstract void Refresh();

        protected BackendData Db
        {
            get
            {
                BackendManager manager = Tools.Singleton<Backend.BackendManager>.Instance;
                return manager != null && manager.IsInitialized ? manager.Data : null;
            }
        }

        protected bool IsDbInitialized
        {
            get
            {
                BackendManager manager = Tools.Singleton<Backend.BackendManager>.Instance;
                // True when the manager is initialized and there is no loader, or the loader is
                // done, or the subclass opted out of waiting.
                return manager != null && manager.IsInitialized && (_sceneLoader == null || (WaitForSceneLoader() && _sceneLoader.IsDone) || !WaitForSceneLoader());
            }
        }

        protected virtual bool WaitForSceneLoader()
        {
            return true;
        }

        /// <summary>
        /// If deactivation stopped the wait before Refresh, re-enabling starts it again; the first
        /// OnEnable runs before Start, while the flag is still false.
        /// </summary>
        protected virtual void OnEnable()
        {
            if (isStartNotFinished)
            {
                StartCoroutine(Start());
            }
        }

        protected virtual IEnumerator Start()
        {
            isStartNotFinished = true;
            while (!IsDbInitialized)
            {
                yield return null;
            }
            isStartNotFinished = false;
            Refresh();
        }
    }

    /// <summary>
    /// Installer for T data (`struct`) from BackendManager
    /// </summary>
    public abstract class UIInstallerByBackend<T> : UIInstallerByBackend
    {
        protected UIInstallerByBackend() { }

        public override void Dispose()
        {
            // Children receive default(T), which is null for reference types, in place of the data
            // installed before.
            UIContainer<T>.InstallInChildren(gameObject, default(T));
        }
    }

    /// <summary>
    /// Install T data by ID (`struct`) property from BackendManager
    /// </summary>
    public abstract class UIInstallerById<T> : UIInstallerByBackend
    {
        protected abstract string GetId();
        public string Id { get { return GetId(); } }

        protected UIInstallerById() { }

        protected override System.Collections.IEnumerator Start()
        {
            // Only a warning: the wait and Refresh still run with an empty ID.
            if (string.IsNullOrEmpty(GetId()))
            {
                UnityEngine.Debug.LogWarning("[UI] ID is not defined", this);
            }
            // The check runs at once, and the base coroutine is handed back to Unity; OnEnable's
            // restart goes through this override too, so the check repeats then.
            return base.Start();
        }
    }
}
