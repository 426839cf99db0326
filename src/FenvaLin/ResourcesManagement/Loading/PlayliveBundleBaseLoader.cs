/*
 * Holds the start-up flow shared by the bundle loaders. Start or a StartLoading call checks that
 * the platform manifest is loaded, stores the success callback, keeps the GameObject across scene
 * loads and runs LoadingCoroutine, which subclasses override. LoadAssetBundleWithDependencies is
 * the helper those overrides call so that a bundle and its dependencies are loaded before an asset
 * or scene is requested from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FenvaLin.ResourcesManagement.Loading
{
    public class PlayliveBundleBaseLoader : MonoBehaviour
    {
        [SerializeField, Header("Base")]
        protected bool runAtStart;
        /// <summary>
        /// When true, the loader destroys its own GameObject once the success callback has run.
        /// </summary>
        public bool autoDestroy;

        protected System.Action onLoadingSuccess;
        protected System.Action<Exception> onLoadingFail;

        protected virtual void Start()
        {
            if (runAtStart)
            {
                StartLoading();
            }
        }

        public virtual void StartLoading()
        {
            // Passing null clears any callback stored by an earlier call.
            StartLoading(null);
        }

        public virtual void StartLoading(System.Action onSuccess)
        {
            if (!Utility.IsPlatformManifestLoaded())
            {
                // Returns silently: no callback is stored and nothing runs, so a caller waiting on
                // onSuccess is never called back.
                return;
            }

            this.onLoadingSuccess = onSuccess;

            RunLoadingProcess();
        }

        protected virtual void RunLoadingProcess()
        {
            // Unity stops a coroutine when its GameObject is destroyed, so keeping the object
            // alive lets loading finish across a non-additive scene load.
            GameObject.DontDestroyOnLoad(this.gameObject);
            this.StartCoroutine(this.LoadingCoroutine());
        }

        protected virtual IEnumerator LoadingCoroutine()
        {
            // The base coroutine only waits one frame, then reports success.
            yield return null;

            if (this.onLoadingSuccess != null)
            {
                this.onLoadingSuccess();
            }

            if (this.autoDestroy)
            {
                UnityEngine.Object.Destroy(this.gameObject);
            }
        }

        /// <summary>
        /// Warning! From design this function NOT LOAD files which not presented in Bundles folder.
        /// We are assuming this is intenal objects which must be included into .apk\ipa
        /// </summary>
        /// <param name="bundleName"></param>
        protected virtual bool LoadAssetBundleWithDependencies(string bundleName)
        {
            List<string> bundleDepedencies = new List<string>();
            // The list is filled through ref and starts empty, so a bundle without dependencies
            // goes straight to its own load.
            AssetBundleManager.Instance.GetAssetBundleDependencies(bundleName, ref bundleDepedencies);
            foreach (string d in bundleDepedencies)
            {
                if (!AssetBundleManager.Instance.IsAssetBundleLoaded(d))
                {
                    if (FENVALIN2017NoPlaylive.IsAssetBundleExist(d))
                    {
                        byte[] content = null;
                        bool skipIfLoaded = false;
                        AssetBundleManager.Instance.LoadAssetBundle(d, content, skipIfLoaded);
                    }
                    else
                    {
                        Debug.LogError("[PlayliveBundleSceneLoader] Cant load file: " + d);
                        // The first missing dependency aborts the call; bundles already loaded by
                        // this loop stay loaded, and the requested bundle is not loaded.
                        return false;
                    }
                }
            }

            // Dependencies are loaded first, then the requested bundle itself.
            if (!AssetBundleManager.Instance.IsAssetBundleLoaded(bundleName))
            {
                if (FENVALIN2017NoPlaylive.IsAssetBundleExist(bundleName))
                {
                    byte[] content = null;
                    bool skipIfLoaded = false;
                    AssetBundleManager.Instance.LoadAssetBundle(bundleName, content, skipIfLoaded);
                }
                else
                {
                    Debug.LogError("[PlayliveBundleSceneLoader] Cant load file: " + bundleName);
                    return false;
                }
            }

            return true;
        }
    }
}
