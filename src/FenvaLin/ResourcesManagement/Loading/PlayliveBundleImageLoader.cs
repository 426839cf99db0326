/*
 * Loads a Texture from an asset bundle with the same flow as the prefab loader. Instead of
 * instantiating anything, it stores the asset in loadedTexture for callers to read through
 * LoadedTexture.
 */
using System;
using System.Collections;
using UnityEngine;

namespace FenvaLin.ResourcesManagement.Loading
{
    public class PlayliveBundleImageLoader : PlayliveBundleAssetLoader
    {
        [SerializeField]
        protected Texture loadedTexture;

        public Texture LoadedTexture
        {
            get { return this.loadedTexture; }
        }

        protected override IEnumerator LoadingCoroutine()
        {
            this.assetBundleName = AssetBundleManager.Instance.RemapVariantName(this.assetBundleName);
            this.LoadAssetBundleWithDependencies(this.AssetBundleName);
            AssetBundleLoadAssetOperation request = AssetBundleManager.Instance.LoadAssetAsync(this.assetBundleName, this.assetName, typeof(Texture));
            if (request == null)
            {
                yield break;
            }

            yield return (object)this.StartCoroutine(request);

            // Left null if the bundle has no matching Texture; the success callback runs
            // regardless.
            this.loadedTexture = request.GetAsset<Texture>();

            if (this.onLoadingSuccess != null)
            {
                // Runs before Destroy, so the callback is where a caller reads LoadedTexture from
                // the live component.
                this.onLoadingSuccess();
            }

            if (this.autoDestroy)
            {
                UnityEngine.Object.Destroy(this.gameObject);
            }
        }
    }
}
