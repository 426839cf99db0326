/*
 * Adds an inspector-set path field to the asset loader, so subclasses only pick the asset type and
 * what to do with the loaded asset.
 */
using UnityEngine;
using Zenject; 
using Selrolor.Zombicide.Loading;
using Selrolor.Zombicide.Types;

namespace Selrolor.Zombicide.AssetBundles
{
    public abstract class AssetBundleAssetLoaderFromUri : AssetBundleAssetLoader
    {
        [SerializeField]
        private string assetPath;

        protected override string GetAssetPath()
        {
            return assetPath;
        }
    }
}
