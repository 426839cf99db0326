using UnityEngine;

namespace FenvaLin.ResourcesManagement
{
    /// <summary>
    /// An asset bundle loaded by the asset bundle manager, with the count of its users
    /// </summary>
    public class LoadedAssetBundle
    {
        public LoadedAssetBundle(AssetBundle assetBundle)
        {
            this.AssetBundle = assetBundle;
            this.ReferencedCount = 1;
        }

        /// <summary>
        /// Gets the loaded asset bundle
        /// </summary>
        public AssetBundle AssetBundle { get; private set; }

        /// <summary>
        /// Gets or sets the count of the loads not yet unloaded
        /// </summary>
        public int ReferencedCount { get; set; }
    }
}
