/*
 * Loads a scene from an asset bundle, additively or not, once the bundle and its dependencies are
 * loaded. It uses the base loader's start-up path, and LoadSceneFromBundle sets the scene and
 * bundle names and starts loading in one call. Unlike the asset loaders, it checks the bundle load
 * result and on failure hands over to a loading restart instead of reporting success.
 */
using System;
using System.Collections;
using UnityEngine;

namespace FenvaLin.ResourcesManagement.Loading
{
    public class PlayliveBundleSceneLoader : PlayliveBundleBaseLoader
    {
        [SerializeField, Header("Scene")]
        private string sceneAssetBundle;
        [SerializeField]
        private string levelName;
        [SerializeField]
        private bool isAdditive;

        public bool IsAdditive
        {
            get { return this.isAdditive; }
            set { this.isAdditive = value; }
        }

        public string SceneAssetBundleName
        {
            get { return sceneAssetBundle; }
            set { sceneAssetBundle = value; }
        }

        public string SceneName
        {
            get { return levelName; }
            set { levelName = value; }
        }

        protected override IEnumerator LoadingCoroutine()
        {
            // Written back so SceneAssetBundleName returns the remapped variant name afterwards.
            this.sceneAssetBundle = AssetBundleManager.Instance.RemapVariantName(this.sceneAssetBundle);
            bool loaded = this.LoadAssetBundleWithDependencies(this.SceneAssetBundleName);
            //Load dependencies assets

            if (loaded)
            {
                // With isAdditive false the new scene replaces the open ones, which is why the
                // base keeps this object alive across the load.
                AssetBundleLoadOperation request = AssetBundleManager.Instance.LoadLevelAsync(this.sceneAssetBundle, this.levelName, this.isAdditive);
                if (request == null)
                {
                    // A null request ends the coroutine with no success callback and no
                    // self-destruction.
                    yield break;
                }

                yield return (object)this.StartCoroutine(request);
            }
            else
            {
                //Restart loading in case of cache delete, not common case.
                Debug.LogError("[PlayliveBundleSceneLoader] First you need to download files! - Assuming game cache removed. Restarting loading without skipping cached files.");
                // This path never calls onLoadingSuccess and never destroys this object.
                Helpers.RestartLoadingWithoughSkippingCachedFiles();
                yield break;
            }

            if (this.onLoadingSuccess != null)
            {
                this.onLoadingSuccess();
            }

            if (this.autoDestroy)
            {
                UnityEngine.Object.Destroy(this.gameObject);
            }
        }

        public void LoadSceneFromBundle(string sceneName, string bundleName, System.Action OnSuccess = null)
        {
            levelName = sceneName;
            sceneAssetBundle = bundleName;

            // If the platform manifest is not loaded, the names are still stored but nothing
            // loads.
            StartLoading(OnSuccess);
        }
    }
}
