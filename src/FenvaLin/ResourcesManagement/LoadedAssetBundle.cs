/*
 * Pairs a loaded AssetBundle with a reference count that starts at 1 for its first user.
 */
using UnityEngine;

namespace FenvaLin.ResourcesManagement
{
    public class LoadedAssetBundle
    {
        public LoadedAssetBundle(AssetBundle assetBundle)
        {
            this.AssetBundle = assetBundle;
            this.ReferencedCount = 1;
        }

        public AssetBundle AssetBundle { get; private set; }

        public int ReferencedCount { get; set; }
    }
}
