/*
 * Base behaviour that waits frame by frame until the BackendManager singleton is initialized and,
 * when a SceneLoader was injected, until it reports IsDone, then calls OnBackendInitialized once.
 * Subclasses override that hook, and can make WaitForSceneLoader return false to skip the
 * scene-loader wait.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Loading;
using System.Collections;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.UI
{
    public class UIBehaviorWaitingForBackend : MonoBehaviour
    {
        [InjectOptional]
        private SceneLoader _sceneLoader;

        private bool isStartNotFinished;

        public UIBehaviorWaitingForBackend() { }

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
                // The condition reduces to: manager initialized, and either no loader, or the
                // loader done, or the subclass opted out of waiting.
                return manager != null && manager.IsInitialized && (_sceneLoader == null || (WaitForSceneLoader() && _sceneLoader.IsDone) || !WaitForSceneLoader());
            }
        }

        protected virtual bool WaitForSceneLoader()
        {
            return true;
        }

        /// <summary>
        /// Unity stops coroutines when the GameObject is deactivated; if that cut the wait short,
        /// re-enabling starts it again so the hook still runs. The first OnEnable comes before
        /// Start, while the flag is still false.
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
            OnBackendInitialized();
        }

        protected virtual void OnBackendInitialized()
        {
        }
    }
}
