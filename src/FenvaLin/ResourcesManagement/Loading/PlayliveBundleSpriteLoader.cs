/*
 * Loads a Sprite from an asset bundle with the same flow as the prefab loader. Instead of
 * instantiating anything, it keeps the asset in loadedSprite for callers to read through
 * LoadedSprite.
 */
using System;
using System.Collections;
using UnityEngine;

namespace FenvaLin.ResourcesManagement.Loading
{
    public class PlayliveBundleSpriteLoader : PlayliveBundleAssetLoader
    {
        [SerializeField]
        protected Sprite loadedSprite;

        public Sprite LoadedSprite
        {
            get { return this.loadedSprite; }
        }

        protected override IEnumerator LoadingCoroutine()
        {
            this.assetBundleName = AssetBundleManager.Instance.RemapVariantName(this.assetBundleName);
            this.LoadAssetBundleWithDependencies(this.AssetBundleName);
            AssetBundleLoadAssetOperation request = AssetBundleManager.Instance.LoadAssetAsync(this.assetBundleName, this.assetName, typeof(Sprite));
            if (request == null)
            {
                yield break;
            }

            yield return (object)this.StartCoroutine(request);

            // Left null if the bundle has no matching Sprite; the success callback runs
            // regardless.
            this.loadedSprite = request.GetAsset<Sprite>();

            if (this.onLoadingSuccess != null)
            {
                // Runs before Destroy, so the callback is where a caller reads LoadedSprite from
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
