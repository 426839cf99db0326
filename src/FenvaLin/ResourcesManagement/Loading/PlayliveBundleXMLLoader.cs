/*
 * Loads a TextAsset from an asset bundle with the same flow as the prefab loader. Instead of
 * instantiating anything, it keeps the asset in loadedXML for callers to read through LoadedXML.
 */
using System;
using System.Collections;
using UnityEngine;

namespace FenvaLin.ResourcesManagement.Loading
{
    public class PlayliveBundleXMLLoader : PlayliveBundleAssetLoader
    {
        [SerializeField]
        protected TextAsset loadedXML;

        public TextAsset LoadedXML
        {
            get { return this.loadedXML; }
        }

        protected override IEnumerator LoadingCoroutine()
        {
            this.assetBundleName = AssetBundleManager.Instance.RemapVariantName(this.assetBundleName);
            this.LoadAssetBundleWithDependencies(this.AssetBundleName);
            AssetBundleLoadAssetOperation request = AssetBundleManager.Instance.LoadAssetAsync(this.assetBundleName, this.assetName, typeof(TextAsset));
            if (request == null)
            {
                yield break;
            }

            yield return (object)this.StartCoroutine(request);

            // Left null if the bundle has no matching TextAsset; the success callback runs
            // regardless.
            this.loadedXML = request.GetAsset<TextAsset>();

            if (this.onLoadingSuccess != null)
            {
                // Runs before Destroy, so the callback is where a caller reads LoadedXML from the
                // live component.
                this.onLoadingSuccess();
            }

            if (this.autoDestroy)
            {
                UnityEngine.Object.Destroy(this.gameObject);
            }
        }
    }
}
