/*
 * Loads a prefab from an asset bundle and instantiates it, reusing the base loader's start-up
 * path. StartLoading runs LoadingCoroutine, which remaps the bundle name and loads the bundle with
 * its dependencies. It then waits on an async asset request before calling the success callback.
 * The image, sprite and XML loaders override the same coroutine with a different asset type.
 */
using System;
using System.Collections;
using UnityEngine;

namespace FenvaLin.ResourcesManagement.Loading
{
    public class PlayliveBundleAssetLoader : PlayliveBundleBaseLoader
    {
        [Header("Asset")]
        [SerializeField]
        protected string assetBundleName;
        [SerializeField]
        protected string assetName;

        public string AssetBundleName
        {
            get
            {
                return this.assetBundleName;
            }
            set
            {
                this.assetBundleName = value;
            }
        }

        public string AssetName
        {
            get
            {
                return this.assetName;
            }
            set
            {
                this.assetName = value;
            }
        }

        protected override IEnumerator LoadingCoroutine()
        {
            // The remapped name is written back to the field, so AssetBundleName returns the
            // variant name afterwards.
            this.assetBundleName = AssetBundleManager.Instance.RemapVariantName(this.assetBundleName);
            this.LoadAssetBundleWithDependencies(this.AssetBundleName);
            AssetBundleLoadAssetOperation request = AssetBundleManager.Instance.LoadAssetAsync(this.assetBundleName, this.assetName, typeof(GameObject));
            if (request == null)
            {
                // A null request ends the coroutine with no success callback and no
                // self-destruction.
                yield break;
            }

            yield return (object)this.StartCoroutine(request);

            GameObject prefab = request.GetAsset<GameObject>();
            if (prefab != null)
            {
                GameObject.Instantiate<GameObject>(prefab);
            }

            // Success is reported even when no prefab came back and nothing was instantiated.
            if (this.onLoadingSuccess != null)
            {
                this.onLoadingSuccess();
            }

            if (this.autoDestroy)
            {
                UnityEngine.Object.Destroy(this.gameObject);
            }
        }
    }
}
