/*
 * Polled operation that waits until the manager has the named bundle loaded, then loads one asset
 * of the given type from it. An error from the manager, or an asset that cannot be found, sets
 * Error and ends the operation. Once done, each later call returns at once. GetAsset returns the
 * asset cast to T. It returns null when the operation is not done, the asset was not found, or the
 * asset is of another type.
 */
using System;
using UnityEngine;

namespace FenvaLin.ResourcesManagement
{
    public class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
    {
        private readonly AssetBundleManager manager;
        private readonly string assetBundleName;
        private readonly string assetName;
        private readonly Type type;

        private bool isDone;
        private UnityEngine.Object asset;

        public AssetBundleLoadAssetOperation(AssetBundleManager manager, string assetBundleName, string assetName, Type type)
        {
            this.manager = manager;
            this.assetBundleName = assetBundleName;
            this.assetName = assetName;
            this.type = type;
        }

        public override bool IsDone()
        {
            if (this.isDone)
            {
                return true;
            }

            string error;
            // When there is no error and no bundle yet, the operation stays pending and checks
            // again on the next call.
            LoadedAssetBundle bundle = this.manager.GetLoadedAssetBundle(this.assetBundleName, out error);
            if (!string.IsNullOrEmpty(error))
            {
                this.Error = error;
                Debug.LogError(string.Format("[AssetBundleManager] Failed to load asset {0} from {1}: {2}", this.assetName, this.assetBundleName, error));
                this.isDone = true;
            }
            else if (bundle != null)
            {
                this.asset = bundle.AssetBundle.LoadAsset(this.assetName, this.type);
                if (this.asset == null)
                {
                    this.Error = string.Format("Asset {0} is not found in asset bundle {1}", this.assetName, this.assetBundleName);
                }
                // The operation ends even when the asset is missing; callers tell the two cases
                // apart by Error.
                this.isDone = true;
            }

            return this.isDone;
        }

        public T GetAsset<T>() where T : UnityEngine.Object
        {
            return this.asset as T;
        }
    }
}
